/*
 * Static helpers that act on native MFC-style objects through raw pointers and fixed byte offsets,
 * so every offset must match the layout of the type it is cast from. The groups are: dialog data
 * exchange that binds control IDs to embedded control members; message-map getters; a GCHandle
 * kept as a 32-bit int in a native slot (AllocateHandle, then GetTarget, then FreeHandle);
 * conversion between pixels and sample positions for a graph set whose range SetGraphSetRange
 * writes; page counting; and, per recorder type, checks on channel counts plus derivation of a
 * data set's sample rate and end time. Window handles (HWND__*) are read from offset 32 of the
 * object that owns them.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using ATL;
using c;
using IHIL2000;
using nsGDplotter;
using nsHWTRGdkdJSS7donAdtprrndkd;
using nsHWfd23gesGEDdrigtand90dr;

internal partial class Module1
{
	/// <summary>
	/// These show-command values carry the Win32 SW_ meanings. OnTabSelChangeDigital6203 and
	/// OnActivateImpedanceDiagram pass them as the second argument of dki.
	/// </summary>
	private const int SW_HIDE = 0;

	private const int SW_SHOWNORMAL = 1;

	private const int SW_SHOW = 5;

	/// <summary>
	/// Reads the handle from the first four bytes of p, frees it and zeroes the slot. After that, a
	/// second FreeHandle or a GetTarget on the same slot fails at the cast, because converting a
	/// zero IntPtr to a GCHandle throws InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHandle(dg* p)
	{
		IntPtr handlePointer = new IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Free();
		*(int*)p = 0;
	}

	/// <summary>
	/// The handle value is truncated to a 32-bit int and written into the first four bytes of p,
	/// the slot that FreeHandle and GetTarget read. p is returned unchanged so the call can be used
	/// inline.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static dg* AllocateHandle(dg* p)
	{
		// Allocates a handle with no target for GetTarget to read back later. It must be released with
		// FreeHandle, or the handle leaks.
		IntPtr handlePointer = (IntPtr)GCHandle.Alloc((object)null);
		*(int*)p = (int)handlePointer;
		return p;
	}

	/// <summary>
	/// Sends message 4108 to the handle at offset 32, with wParam uint.MaxValue (−1 as a signed
	/// start index) and lParam 2. It adds one to the returned index to form a position. A result of
	/// −1 becomes a null position, meaning no item, while index 0 becomes position 1, so a found
	/// first item is never null.
	/// </summary>
	internal unsafe static __POSITION* cfq(CListCtrl* p)
	{
		int result = SendMessageA((HWND__*)*(int*)((IntPtr)p + 32), 4108u, uint.MaxValue, 2);
		return (__POSITION*)(result + 1);
	}

	/// <summary>
	/// Steps a position made by cfq. It subtracts one to get the current index, asks the same
	/// message for the next item after that index, stores that result plus one back into *pos, and
	/// returns the current index. For example, *pos of 4 returns 3; if the message then answers −1,
	/// *pos becomes 0 and a loop that runs while the position is non-null stops.
	/// </summary>
	internal unsafe static int cfr(CListCtrl* p, __POSITION** pos)
	{
		uint index = (uint)(*(int*)pos - 1);
		HWND__* hWnd = (HWND__*)*(int*)((IntPtr)p + 32);
		*(int*)pos = SendMessageA(hWnd, 4108u, index, 2) + 1;
		return (int)index;
	}

	/// <summary>
	/// Binds four control IDs to controls embedded in the dialog object, spaced 128 bytes apart
	/// from offset 200. DDX_Control is handed the raw address of each member, so each offset must
	/// match the dialog's layout exactly.
	/// </summary>
	internal unsafe static void DoChangeScaleDialogDataExchange(CDialogChangeScale* p, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1042, (CWnd*)((IntPtr)p + 200));
		DDX_Control(pDX, 1040, (CWnd*)((IntPtr)p + 328));
		DDX_Control(pDX, 1039, (CWnd*)((IntPtr)p + 456));
		DDX_Control(pDX, 1038, (CWnd*)((IntPtr)p + 584));
	}

	/// <summary>
	/// The GetMessageMap overloads ignore p. Their result depends only on the parameterless getter
	/// for the type.
	/// </summary>
	internal unsafe static AFX_MSGMAP* GetMessageMap(CDialogChangeScale* p)
	{
		return GetChangeScaleDialogMessageMap();
	}

	internal unsafe static void cgd(CDialogChangeScale* p)
	{
		cgf(p);
		djp((CDialog*)p);
	}

	/// <summary>
	/// Reads the slot written by AllocateHandle and casts the handle's target to CDotnetData.
	/// AllocateHandle creates the handle with no target, so the result can be null. A target of
	/// another type throws InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CDotnetData GetTarget(dg* p)
	{
		IntPtr handlePointer = new IntPtr(*(int*)p);
		GCHandle handle = (GCHandle)handlePointer;
		return (CDotnetData)handle.Target;
	}

	/// <summary>
	/// The single control, ID 1049, sits at offset 200, which AddInformationRow uses as its colour
	/// list control.
	/// </summary>
	internal unsafe static void DoInformationDialogDataExchange(CDialogInformation* p, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1049, (CWnd*)((IntPtr)p + 200));
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(CDialogInformation* p)
	{
		return GetInformationDialogMessageMap();
	}

	/// <summary>
	/// Builds a two-column row in the string array at offset 172. dma is called with 0 and −1
	/// first; then s1 and s2 each go through dmb, at the index read from offset 8 of the array at
	/// the time of each call. The array is passed to cda on the list at offset 200. The row counter
	/// at offset 192 gives the row index for both cde and cdd and is incremented between them: with
	/// a counter of 5, both calls get row 5 and the counter becomes 6.
	/// </summary>
	internal unsafe static void AddInformationRow(CDialogInformation* p, sbyte* s1, sbyte* s2)
	{
		CStringArray* strList = (CStringArray*)((IntPtr)p + 172);
		dma(strList, 0, -1);
		dmb(strList, *(int*)((IntPtr)strList + 8), s1);
		dmb(strList, *(int*)((IntPtr)strList + 8), s2);
		CColorListCtrl* listColor = (CColorListCtrl*)((IntPtr)p + 200);
		cda(listColor, strList, -1);
		cde(listColor, 8388608u, *(int*)((IntPtr)p + 192), 0);
		int lineCount = *(int*)((IntPtr)p + 192);
		int lineIndex = lineCount;
		*(int*)((IntPtr)p + 192) = lineCount + 1;
		cdd(listColor, ITEM_COLOR.TEXT_COLOR, lineIndex, 1);
	}

	internal unsafe static void DoTimeStampDialogDataExchange(CDialogTimeStamp* p, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1058, (CWnd*)((IntPtr)p + 176));
		DDX_Control(pDX, 1056, (CWnd*)((IntPtr)p + 304));
		DDX_Control(pDX, 1059, (CWnd*)((IntPtr)p + 432));
		DDX_Control(pDX, 1060, (CWnd*)((IntPtr)p + 560));
	}

	/// <summary>
	/// The second and third members are 200 bytes apart rather than the 128 used in the other
	/// dialogs. These offsets therefore cannot come from a fixed step and must follow the class
	/// layout.
	/// </summary>
	internal unsafe static void DoTrippedFunctionDialogDataExchange(CDialogTrippedFunction* p, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1047, (CWnd*)((IntPtr)p + 176));
		DDX_Control(pDX, 1045, (CWnd*)((IntPtr)p + 304));
		DDX_Control(pDX, 1046, (CWnd*)((IntPtr)p + 504));
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(CDialogTrippedFunction* p)
	{
		return GetTrippedFunctionDialogMessageMap();
	}

	internal unsafe static CRuntimeClass* cho()
	{
		return djm();
	}

	/// <summary>
	/// The three controls at 136-byte steps from offset 184 are the ones OnTabSelChangeDigital6203
	/// shows and hides by ID. The control bound at offset 592 has its window handle read at offset
	/// 624, which is 592 plus the usual 32-byte handle offset.
	/// </summary>
	internal unsafe static void DoDigital6203DataExchange(Digital6203* p, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1076, (CWnd*)((IntPtr)p + 184));
		DDX_Control(pDX, 1077, (CWnd*)((IntPtr)p + 320));
		DDX_Control(pDX, 1078, (CWnd*)((IntPtr)p + 456));
		DDX_Control(pDX, 1075, (CWnd*)((IntPtr)p + 592));
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(Digital6203* p)
	{
		return GetDigital6203MessageMap();
	}

	/// <summary>
	/// Sends message 4875 to the handle at offset 624 and uses the answer as a selector. An answer
	/// of 0, 1 or 2 shows one of controls 1076, 1077 and 1078 and hides the other two. Any other
	/// answer, such as −1, leaves all three as they were. *pResult is set to 0 on every path.
	/// </summary>
	internal unsafe static void OnTabSelChangeDigital6203(Digital6203* p, tagNMHDR* pNMHDR, int* pResult)
	{
		int selectedTab = SendMessageA((HWND__*)*(int*)((IntPtr)p + 624), 4875u, 0u, 0);
		if (selectedTab == 0)
		{
			dki(dkg((CWnd*)p, 1076), SW_SHOW);
			dki(dkg((CWnd*)p, 1077), SW_HIDE);
			dki(dkg((CWnd*)p, 1078), SW_HIDE);
		}
		else if (selectedTab == 1)
		{
			dki(dkg((CWnd*)p, 1076), SW_HIDE);
			dki(dkg((CWnd*)p, 1077), SW_SHOW);
			dki(dkg((CWnd*)p, 1078), SW_HIDE);
		}
		else if (selectedTab == 2)
		{
			dki(dkg((CWnd*)p, 1076), SW_HIDE);
			dki(dkg((CWnd*)p, 1077), SW_HIDE);
			dki(dkg((CWnd*)p, 1078), SW_SHOW);
		}
		*pResult = 0;
	}

	internal unsafe static ATL.an* cib(CDigitalInformation* p)
	{
		return (ATL.an*)((IntPtr)p + 4);
	}

	/// <summary>
	/// Passes s to diw twice: first for the string at offset 4 (the one cib returns), then for the
	/// one at offset 0.
	/// </summary>
	internal unsafe static void cic(CDigitalInformation* p, sbyte* s)
	{
		diw((ATL.an*)((IntPtr)p + 4), s);
		diw((ATL.an*)p, s);
	}

	/// <summary>
	/// Stores the length at offset 16 and djx's result, truncated to 32 bits, at offset 12.
	/// dataLength reaches djx as a uint, so a length of −1 arrives as 4294967295.
	/// </summary>
	internal unsafe static void InitializeDigitalData(CDigitalData* p, int dataLength)
	{
		*(int*)((IntPtr)p + 16) = dataLength;
		*(int*)((IntPtr)p + 12) = (int)djx((uint)dataLength);
	}

	/// <summary>
	/// Counts are accepted only in COMTRADE mode, and only if analog is at most the int at offset
	/// 16 plus 11 and digital is at most the int at offset 20 plus 16. With 8 and 16 stored, up to
	/// 19 analog and 32 digital pass. On success, cet applies the counts and they replace the
	/// stored values (analog is also written at offset 68), so the next call's limits start from
	/// these. On failure nothing changes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AcceptGE2011EChannelCounts(CGE2011E* p, CDataSet* pDataSet, int totalCount, int analogCount, int digitalCount, [MarshalAs(UnmanagedType.U1)] bool bComtradeMode)
	{
		if (bComtradeMode)
		{
			if (analogCount <= *(int*)((IntPtr)p + 16) + 11 && digitalCount <= *(int*)((IntPtr)p + 20) + 16)
			{
				cet(pDataSet, analogCount, digitalCount, 0);
				*(int*)((IntPtr)p + 16) = analogCount;
				*(int*)((IntPtr)p + 20) = digitalCount;
				*(int*)((IntPtr)p + 68) = analogCount;
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Splits pLine in place: each comma becomes a NUL, and pList receives 4-byte pointers to the
	/// line start and to the character after each comma. The return value is the entry count.
	/// "a,b,,c" gives "a", "b", "" and "c"; "a," gives "a" and ""; an empty line gives one empty
	/// entry. The limit is checked after each write, so with maxLength 2, "a,b,c" yields "a" and
	/// "b,c". The highest slot written is maxLength − 1, or slot 1 when maxLength is below 2.
	/// </summary>
	internal unsafe static int SplitCommaSeparatedLine(sbyte** pList, sbyte* pLine, int maxLength)
	{
		*(int*)pList = (int)pLine;
		int count = 1;
		sbyte* cursor = pLine;
		if (*pLine != 0)
		{
			do
			{
				if (*cursor == ',')
				{
					*cursor = 0;
					*(int*)((IntPtr)pList + count * 4) = (int)(cursor + 1);
					count++;
					if (count >= maxLength)
					{
						break;
					}
				}
				cursor++;
			}
			while (*cursor != 0);
		}
		return count;
	}

	internal unsafe static void DrawGraphic(CGraphic* p, CDC* pDC)
	{
	}

	internal unsafe static void SetGraphicBounds(CGraphic* p, int x, int y, int width, int height)
	{
		*(int*)((IntPtr)p + 4) = x;
		*(int*)((IntPtr)p + 8) = y;
		*(int*)((IntPtr)p + 12) = width;
		*(int*)((IntPtr)p + 16) = height;
	}

	/// <summary>
	/// Converts left, top, right and bottom into the x, y, width and height fields that the other
	/// overload writes. A rect of (10, 20, 110, 70) stores 10, 20, 100 and 50.
	/// </summary>
	internal unsafe static void SetGraphicBounds(CGraphic* p, CRect* rect)
	{
		*(int*)((IntPtr)p + 4) = *(int*)rect;
		*(int*)((IntPtr)p + 8) = *(int*)((IntPtr)rect + 4);
		*(int*)((IntPtr)p + 12) = *(int*)((IntPtr)rect + 8) - *(int*)rect;
		*(int*)((IntPtr)p + 16) = *(int*)((IntPtr)rect + 12) - *(int*)((IntPtr)rect + 4);
	}

	/// <summary>
	/// Maps a pixel to a sample position in the range set by SetGraphSetRange. The point must lie
	/// between the top (offset 40) and bottom (offset 48) of the plot rectangle at offset 36. The
	/// usable width is right (offset 44) − left − margin − 2. With left 0, right 512, margin 10 and
	/// range 0 to 1000, x = 260 gives 250 × 1000 / 500 = 500. Points outside these bounds, or
	/// results outside the range, return −1.
	/// </summary>
	internal unsafe static double PointToPosition(CGraphSet* p, CPoint* point)
	{
		int pointY = *(int*)((IntPtr)point + 4);
		if (pointY >= *(int*)((IntPtr)p + 40) && pointY <= *(int*)((IntPtr)p + 48))
		{
			CRect* area = (CRect*)((IntPtr)p + 36);
			int margin = *(int*)((IntPtr)p + 260);
			int end = *(int*)((IntPtr)p + 112);
			int begin = *(int*)((IntPtr)p + 108);
			double start = begin;
			double position = (double)((*(int*)point - *(int*)area - margin) * (end - begin)) / (double)(*(int*)((IntPtr)area + 8) - *(int*)area - margin - 2) + start;
			if (position > end)
			{
				return -1.0;
			}
			if (position < start)
			{
				return -1.0;
			}
			return position;
		}
		return -1.0;
	}

	/// <summary>
	/// Sets the range both mappers read. When begin equals end, every position takes one of
	/// PositionToX's early returns, so its division by end − begin is never reached.
	/// PointToPosition then returns begin for any point within the vertical bounds.
	/// </summary>
	internal unsafe static void SetGraphSetRange(CGraphSet* p, int begin, int end)
	{
		*(int*)((IntPtr)p + 108) = begin;
		*(int*)((IntPtr)p + 112) = end;
	}

	/// <summary>
	/// Maps a sample position to a pixel column. With PointToPosition's example values (left 0,
	/// right 512, margin 10, range 0 to 1000), the first column is 11. Position 500 gives 502 × 500
	/// / 1000 + 11 = 262, and positions of 1000 or more give 512 − 1 = 511.
	/// </summary>
	internal unsafe static int PositionToX(CGraphSet* p, double position)
	{
		CRect* area = (CRect*)((IntPtr)p + 36);
		int margin = *(int*)((IntPtr)p + 260);
		int left = margin + *(int*)area + 1;
		int begin = *(int*)((IntPtr)p + 108);
		double start = begin;
		if (position <= start)
		{
			return left;
		}
		int end = *(int*)((IntPtr)p + 112);
		if (position >= (double)end)
		{
			return *(int*)((IntPtr)p + 44) - 1;
		}
		// This is the inverse of PointToPosition, except that the divisor is the width less only the margin,
		// without the 2 border pixels. Positions at or beyond the ends clamp to the left edge or
		// to one pixel inside the right edge.
		return (int)((double)(*(int*)((IntPtr)area + 8) - *(int*)area - margin) * (position - start) / (double)(end - begin) + (double)left);
	}

	internal unsafe static CAnalogGraphSet* AddAnalogGraphSet(CGraphSet* p, CAnalogData* pData)
	{
		CAnalogGraphSet* memory = (CAnalogGraphSet*)@new(52u);
		bool constructed = false;
		CAnalogGraphSet* graphSet;
		try
		{
			if (memory != null)
			{
				graphSet = ConstructAnalogGraphSet(memory, p, pData);
			}
			else
			{
				graphSet = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)memory, 52u);
			}
		}
		dlu((CPtrList*)((IntPtr)p + 232), (void*)graphSet);
		return graphSet;
	}

	internal unsafe static void ckg(CGraphSet* p)
	{
	}

	internal unsafe static void DoImpedanceDiagramDataExchange(CImpedanceDiagram* p, CDataExchange* pDX)
	{
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(CImpedanceDiagram* p)
	{
		return GetImpedanceDiagramMessageMap();
	}

	/// <summary>
	/// After dkj, the whole client area (null rectangle) is invalidated without erasing (0), so the
	/// diagram is repainted.
	/// </summary>
	internal unsafe static void OnSizeImpedanceDiagram(CImpedanceDiagram* p, uint nType, int cx, int cy)
	{
		dkj((CWnd*)p);
		InvalidateRect((HWND__*)*(int*)((IntPtr)p + 32), null, 0);
	}

	internal unsafe static void InvalidateImpedanceDiagram(CImpedanceDiagram* p)
	{
		InvalidateRect((HWND__*)*(int*)((IntPtr)p + 32), null, 0);
	}

	/// <summary>
	/// Does nothing unless a graph set is bound at offset 168 and pActiveGraphSet is not null. On
	/// activation the flag at offset 172 is set. The diagram is shown if byte 129 of the active set
	/// is nonzero, after rebinding and invalidating when that set differs from the bound one;
	/// otherwise it is hidden. On deactivation it hides only if the flag was already clear, then
	/// clears it. So activate then deactivate stays visible, and a second deactivate hides it.
	/// </summary>
	internal unsafe static void OnActivateImpedanceDiagram(CImpedanceDiagram* p, int bActive, CView* pActivateView, CGraphSet* pActiveGraphSet)
	{
		uint currentGraphSet = (uint)(*(int*)((IntPtr)p + 168));
		if (currentGraphSet != 0 && pActiveGraphSet != null)
		{
			if (bActive != 0)
			{
				*(sbyte*)((IntPtr)p + 172) = 1;
				if (*(byte*)((IntPtr)pActiveGraphSet + 129) != 0)
				{
					if ((int)currentGraphSet != (int)pActiveGraphSet)
					{
						BindImpedanceDiagramGraphSet(p, pActiveGraphSet);
						InvalidateRect((HWND__*)*(int*)((IntPtr)p + 32), null, 0);
					}
					dki((CWnd*)p, SW_SHOWNORMAL);
				}
				else
				{
					dki((CWnd*)p, SW_HIDE);
				}
			}
			else
			{
				if (*(byte*)((IntPtr)p + 172) == 0)
				{
					dki((CWnd*)p, SW_HIDE);
				}
				*(sbyte*)((IntPtr)p + 172) = 0;
			}
		}
	}

	/// <summary>
	/// cle to clj each return one bit of the int at offset 172, from bit 0 (value 1) to bit 5
	/// (value 32). The masked value is returned, not 0 or 1, so callers must test for nonzero; clj
	/// returns 32 when its bit is set.
	/// </summary>
	internal unsafe static int cle(CWinApp* p)
	{
		return *(int*)((IntPtr)p + 172) & 1;
	}

	internal unsafe static int clf(CWinApp* p)
	{
		return *(int*)((IntPtr)p + 172) & 2;
	}

	internal unsafe static int clg(CWinApp* p)
	{
		return *(int*)((IntPtr)p + 172) & 4;
	}

	internal unsafe static int clh(CWinApp* p)
	{
		return *(int*)((IntPtr)p + 172) & 8;
	}

	internal unsafe static int cli(CWinApp* p)
	{
		return *(int*)((IntPtr)p + 172) & 0x10;
	}

	internal unsafe static int clj(CWinApp* p)
	{
		return *(int*)((IntPtr)p + 172) & 0x20;
	}

	internal unsafe static uint clk(CWinApp* p)
	{
		return 0u;
	}

	internal unsafe static void* cll(CWinApp* p)
	{
		return null;
	}

	internal unsafe static uint clm(CWinApp* p)
	{
		return 5000u;
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(CIPSPlotApp* p)
	{
		return GetIPSPlotAppMessageMap();
	}

	internal unsafe static void clr(CIPSPlotApp* p)
	{
		dnm((CWinApp*)p);
	}

	internal unsafe static void DoAboutDialogDataExchange(CAboutDlg* p, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1061, (CWnd*)((IntPtr)p + 168));
		DDX_Control(pDX, 1062, (CWnd*)((IntPtr)p + 296));
		DDX_Control(pDX, 1065, (CWnd*)((IntPtr)p + 424));
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(CAboutDlg* p)
	{
		return GetAboutDialogMessageMap();
	}

	internal unsafe static void* cms(CDocument.CDocumentAdapter* p)
	{
		return (void*)*(int*)((IntPtr)p + 8);
	}

	internal unsafe static void cmv(CDocument* p)
	{
	}

	internal unsafe static void cmw(CDocument* p)
	{
	}

	internal unsafe static void cmx(CDocument* p)
	{
	}

	internal unsafe static void cmy(CDocument* p)
	{
	}

	internal unsafe static void cmz(CDocument* p)
	{
	}

	internal unsafe static void cna(CDocument* p)
	{
	}

	/// <summary>
	/// cnc reads and cnd writes the same int at offset 72. cnd stores bModified as given, so any
	/// nonzero value reads back as set.
	/// </summary>
	internal unsafe static int cnc(CDocument* p)
	{
		return *(int*)((IntPtr)p + 72);
	}

	internal unsafe static void cnd(CDocument* p, int bModified)
	{
		*(int*)((IntPtr)p + 72) = bModified;
	}

	internal unsafe static CObject* CreateIPSPlotDoc()
	{
		CIPSPlotDoc* memory = (CIPSPlotDoc*)@new(232u);
		bool constructed = false;
		CIPSPlotDoc* document;
		try
		{
			if (memory != null)
			{
				document = ConstructIPSPlotDoc(memory);
			}
			else
			{
				document = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwk), (void*)memory);
			}
		}
		return (CObject*)document;
	}

	internal unsafe static CRuntimeClass* cnf()
	{
		return doa();
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(CIPSPlotDoc* p)
	{
		return GetIPSPlotDocMessageMap();
	}

	/// <summary>
	/// Returns 0 whatever doc does.
	/// </summary>
	internal unsafe static int cnn(CIPSPlotDoc* p)
	{
		doc((CDocument*)p);
		return 0;
	}

	internal unsafe static void SerializeIPSPlotDoc(CIPSPlotDoc* p, CArchive* ar)
	{
	}

	internal unsafe static void delete(void* A_0, void* A_1, __clr_placement_new_t A_2)
	{
	}

	/// <summary>
	/// Uses the same allocate, construct and unwind pattern as CreateIPSPlotDoc, with a 408-byte
	/// block that must cover the whole view object.
	/// </summary>
	internal unsafe static CObject* CreateIPSPlotView()
	{
		CIPSPlotView* memory = (CIPSPlotView*)@new(408u);
		bool constructed = false;
		CIPSPlotView* view;
		try
		{
			if (memory != null)
			{
				view = ConstructIPSPlotView(memory);
			}
			else
			{
				view = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwk), (void*)memory);
			}
		}
		return (CObject*)view;
	}

	internal unsafe static CRuntimeClass* cny()
	{
		return dor();
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(CIPSPlotView* p)
	{
		return GetIPSPlotViewMessageMap();
	}

	/// <summary>
	/// diy here and dix in DestructM7679FilterInformation act on the same object at offset 0. Each
	/// construction needs one matching destruction. p is returned so the call works inside an
	/// expression.
	/// </summary>
	internal unsafe static CIPSPlotView.M7679FilterInformation* ConstructM7679FilterInformation(CIPSPlotView.M7679FilterInformation* p)
	{
		diy((ATL.an*)p);
		return p;
	}

	internal unsafe static void DestructM7679FilterInformation(CIPSPlotView.M7679FilterInformation* p)
	{
		dix((ATL.an*)p);
	}

	/// <summary>
	/// Sets bit 0x1000000 in the int at offset 32 of the create struct, which is the style field in
	/// the 32-bit CREATESTRUCTA layout. The struct then goes to dom, which sees the changed style.
	/// </summary>
	internal unsafe static int PreCreateIPSPlotViewWindow(CIPSPlotView* p, tagCREATESTRUCTA* cs)
	{
		int styleAddress = (int)cs + 32;
		*(int*)styleAddress = *(int*)styleAddress | 0x1000000;
		return dom((CView*)p, cs);
	}

	/// <summary>
	/// Returns 1 when length is at least cop() × 50 + coq() × 12; in that case offsets 364 and 368
	/// are not touched. Otherwise each part is split into pages of the length at offset 380,
	/// rounding up, with at least one page each. The two counts go to 364 and 368, and their sum is
	/// returned. With cop() 3, coq() 10, length 200 and page length 100, the parts are 150 and 120,
	/// each needs 2 pages, and the result is 4. The page length must be positive for the loops to
	/// end.
	/// </summary>
	internal unsafe static int CountPages(CIPSPlotView* p, int length)
	{
		int firstLength = cop(p) * 50;
		int secondLength = coq(p) * 12;
		if (length >= secondLength + firstLength)
		{
			return 1;
		}
		int remaining = firstLength;
		*(int*)((IntPtr)p + 364) = 1;
		int pageLength = *(int*)((IntPtr)p + 380);
		// One page is added per subtraction while more than a page remains: 250 with pages of 100
		// gives 3, and exactly 200 gives 2.
		if (firstLength > pageLength)
		{
			int firstPages = 1;
			do
			{
				firstPages++;
				remaining -= pageLength;
			}
			while (remaining > pageLength);
			*(int*)((IntPtr)p + 364) = firstPages;
		}
		remaining = secondLength;
		*(int*)((IntPtr)p + 368) = 1;
		if (secondLength > pageLength)
		{
			int secondPages = 1;
			do
			{
				secondPages++;
				remaining -= pageLength;
			}
			while (remaining > pageLength);
			*(int*)((IntPtr)p + 368) = secondPages;
		}
		return *(int*)((IntPtr)p + 368) + *(int*)((IntPtr)p + 364);
	}

	internal unsafe static int coz(CIPSPlotView* p, CDC* pDC)
	{
		return 1;
	}

	internal unsafe static void cpg(CIPSPlotView* p, uint nFlags, CPoint point)
	{
	}

	/// <summary>
	/// result starts at −1. If don returns anything but −1, ~(−1) turns it into 0, so the method
	/// returns 0 on success and −1 on failure.
	/// </summary>
	internal unsafe static int OnCreateIPSPlotView(CIPSPlotView* p, tagCREATESTRUCTA* lpCreateStruct)
	{
		int result = -1;
		if (don((CView*)p, lpCreateStruct) != -1)
		{
			result = ~result;
		}
		return result;
	}

	internal unsafe static void cqu(CIPSPlotView* p, CCmdUI* pCmdUI)
	{
	}

	/// <summary>
	/// The LOGFONTA at offset 32 begins with lfHeight, so a negated size means a character height
	/// in the Win32 sense. The height must be written before CreateFontIndirectA reads the struct.
	/// djz runs on the font object at offset 92 before dkw gives it the new font.
	/// </summary>
	internal unsafe static void SetLabelFontSize(CLabel* p, int fontSize)
	{
		int fontHeight = -fontSize;
		*(int*)((IntPtr)p + 32) = fontHeight;
		CGdiObject* font = (CGdiObject*)((IntPtr)p + 92);
		djz(font);
		dkw(font, (void*)CreateFontIndirectA((tagLOGFONTA*)((IntPtr)p + 32)));
	}

	/// <summary>
	/// Offset 60 is lfFaceName, 28 bytes into the LOGFONTA at offset 32, and it is a 32-byte
	/// buffer. The name must fit in 31 characters plus the terminator for strcpy_s. Only the struct
	/// changes here, so the name is used when SetLabelFontSize next creates the font.
	/// </summary>
	internal unsafe static void SetLabelFontName(CLabel* p, ATL.an* strFont)
	{
		strcpy_s((sbyte*)((IntPtr)p + 60), 32u, dja((ATL.ao*)strFont));
	}

	/// <summary>
	/// Uses the same relative limits and stores as AcceptGE2011EChannelCounts.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AcceptM2001DChannelCounts(CM2001D* p, CDataSet* pDataSet, int totalCount, int analogCount, int digitalCount, [MarshalAs(UnmanagedType.U1)] bool bComtradeMode)
	{
		if (bComtradeMode)
		{
			if (analogCount <= *(int*)((IntPtr)p + 16) + 11 && digitalCount <= *(int*)((IntPtr)p + 20) + 16)
			{
				cet(pDataSet, analogCount, digitalCount, 0);
				*(int*)((IntPtr)p + 16) = analogCount;
				*(int*)((IntPtr)p + 20) = digitalCount;
				*(int*)((IntPtr)p + 68) = analogCount;
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Derives the sample rate at offset 68 of the data set only while it is 0, then sets the end
	/// time. The times of samples 1 and 0 are index / rate (the int at offset 20) when byte 178 is
	/// set, and come from dfd otherwise; their difference is the period. Samples per cycle at the
	/// frequency at offset 64 are rounded and snapped: below 12 to 8, below 24 to 16, below 48 to
	/// 32, below 96 to 64, else 128. The rate stored is frequency × that count. A period of zero or
	/// less leaves the rate at 0.
	/// </summary>
	internal unsafe static void ComputeM2001DOscTiming(CM2001DOsc* p, CDataSet* pDataSet)
	{
		if (*(int*)((IntPtr)pDataSet + 68) == 0)
		{
			CDeviceInformation* rateInformation = (CDeviceInformation*)((IntPtr)pDataSet + 48);
			double secondSampleTime;
			if (*(byte*)((IntPtr)rateInformation + 178) != 0)
			{
				secondSampleTime = 1.0 / *(int*)((IntPtr)rateInformation + 20);
			}
			else
			{
				secondSampleTime = dfd(*(int*)((IntPtr)rateInformation + 152), 1.0);
			}
			double firstSampleTime;
			if (*(byte*)((IntPtr)rateInformation + 178) != 0)
			{
				firstSampleTime = 0.0 / *(int*)((IntPtr)rateInformation + 20);
			}
			else
			{
				firstSampleTime = dfd(*(int*)((IntPtr)rateInformation + 152), 0.0);
			}
			double samplePeriod = secondSampleTime - firstSampleTime;
			if (samplePeriod > 0.0)
			{
				int frequency = *(int*)((IntPtr)pDataSet + 64);
				// At 60 Hz and 1000 samples per second, 16.67 rounds to 17 and snaps to 16, so 960
				// is stored. At 50 Hz and 3200 per second, 64 stays 64 and 3200 is stored.
				int samplesPerCycle = (int)(1.0 / ((double)frequency * samplePeriod) + 0.5);
				samplesPerCycle = ((samplesPerCycle >= 12) ? ((samplesPerCycle >= 24) ? ((samplesPerCycle >= 48) ? ((samplesPerCycle < 96) ? 64 : 128) : 32) : 16) : 8);
				*(int*)((IntPtr)pDataSet + 68) = frequency * samplesPerCycle;
			}
		}
		// The end time at offset 160 goes through dft with the tag at offset 120, then through dfo
		// with the duration of the last sample index (the int at offset 240). That duration is
		// converted the same way as the sample times. The flags at offsets 152, 112 and 192 are
		// then set to 1.
		CTimeTag* endTime = (CTimeTag*)((IntPtr)pDataSet + 160);
		dft(endTime, (CTimeTag*)((IntPtr)pDataSet + 120));
		double lastSample = *(int*)((IntPtr)pDataSet + 240);
		CDeviceInformation* information = (CDeviceInformation*)((IntPtr)pDataSet + 48);
		double duration;
		if (*(byte*)((IntPtr)information + 178) != 0)
		{
			duration = lastSample / *(int*)((IntPtr)information + 20);
		}
		else
		{
			duration = dfd(*(int*)((IntPtr)information + 152), lastSample);
		}
		dfo(endTime, duration);
		*(sbyte*)((IntPtr)pDataSet + 152) = 1;
		*(sbyte*)((IntPtr)pDataSet + 112) = 1;
		*(sbyte*)((IntPtr)pDataSet + 192) = 1;
	}

	/// <summary>
	/// Uses fixed limits instead of stored ones: up to 16 analog and 34 digital, in COMTRADE mode
	/// only. Only the analog count is stored, at offsets 16 and 68; offset 20 keeps its value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AcceptM2001DOscChannelCounts(CM2001DOsc* p, CDataSet* pDataSet, int totalCount, int analogCount, int digitalCount, [MarshalAs(UnmanagedType.U1)] bool bComtradeMode)
	{
		if (bComtradeMode)
		{
			if (analogCount <= 16 && digitalCount <= 34)
			{
				cet(pDataSet, analogCount, digitalCount, 0);
				*(int*)((IntPtr)p + 16) = analogCount;
				*(int*)((IntPtr)p + 68) = analogCount;
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Uses the same relative limits as AcceptGE2011EChannelCounts.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AcceptM6200AChannelCounts(CM6200A* p, CDataSet* pDataSet, int totalCount, int analogCount, int digitalCount, [MarshalAs(UnmanagedType.U1)] bool bComtradeMode)
	{
		if (bComtradeMode)
		{
			if (analogCount <= *(int*)((IntPtr)p + 16) + 11 && digitalCount <= *(int*)((IntPtr)p + 20) + 16)
			{
				cet(pDataSet, analogCount, digitalCount, 0);
				*(int*)((IntPtr)p + 16) = analogCount;
				*(int*)((IntPtr)p + 20) = digitalCount;
				*(int*)((IntPtr)p + 68) = analogCount;
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Uses the same conversions and snapping as ComputeM2001DOscTiming, but sets the end time
	/// first.
	/// </summary>
	internal unsafe static void ComputeM6200AOscTiming(CM6200AOsc* p, CDataSet* pDataSet)
	{
		CTimeTag* endTime = (CTimeTag*)((IntPtr)pDataSet + 160);
		dft(endTime, (CTimeTag*)((IntPtr)pDataSet + 120));
		double lastSample = *(int*)((IntPtr)pDataSet + 240);
		CDeviceInformation* information = (CDeviceInformation*)((IntPtr)pDataSet + 48);
		double duration;
		if (*(byte*)((IntPtr)information + 178) != 0)
		{
			duration = lastSample / *(int*)((IntPtr)information + 20);
		}
		else
		{
			duration = dfd(*(int*)((IntPtr)information + 152), lastSample);
		}
		dfo(endTime, duration);
		*(sbyte*)((IntPtr)pDataSet + 152) = 1;
		*(sbyte*)((IntPtr)pDataSet + 112) = 1;
		*(sbyte*)((IntPtr)pDataSet + 192) = 1;
		// Here the end time is set before the sample rate is derived; in ComputeM2001DOscTiming the order is
		// reversed. Neither step reads what the other writes, so the order does not change the
		// result.
		if (*(int*)((IntPtr)pDataSet + 68) == 0)
		{
			double secondSampleTime;
			if (*(byte*)((IntPtr)information + 178) != 0)
			{
				secondSampleTime = 1.0 / *(int*)((IntPtr)information + 20);
			}
			else
			{
				secondSampleTime = dfd(*(int*)((IntPtr)information + 152), 1.0);
			}
			double firstSampleTime;
			if (*(byte*)((IntPtr)information + 178) != 0)
			{
				firstSampleTime = 0.0 / *(int*)((IntPtr)information + 20);
			}
			else
			{
				firstSampleTime = dfd(*(int*)((IntPtr)information + 152), 0.0);
			}
			double samplePeriod = secondSampleTime - firstSampleTime;
			if (samplePeriod > 0.0)
			{
				int frequency = *(int*)((IntPtr)pDataSet + 64);
				int samplesPerCycle = (int)(1.0 / ((double)frequency * samplePeriod) + 0.5);
				samplesPerCycle = ((samplesPerCycle >= 12) ? ((samplesPerCycle >= 24) ? ((samplesPerCycle >= 48) ? ((samplesPerCycle < 96) ? 64 : 128) : 32) : 16) : 8);
				*(int*)((IntPtr)pDataSet + 68) = frequency * samplesPerCycle;
			}
		}
	}

	/// <summary>
	/// Uses the same fixed limits and stores as AcceptM2001DOscChannelCounts.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AcceptM6200AOscChannelCounts(CM6200AOsc* p, CDataSet* pDataSet, int totalCount, int analogCount, int digitalCount, [MarshalAs(UnmanagedType.U1)] bool bComtradeMode)
	{
		if (bComtradeMode)
		{
			if (analogCount <= 16 && digitalCount <= 34)
			{
				cet(pDataSet, analogCount, digitalCount, 0);
				*(int*)((IntPtr)p + 16) = analogCount;
				*(int*)((IntPtr)p + 68) = analogCount;
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Follows the same steps, in the same order, as ComputeM6200AOscTiming.
	/// </summary>
	internal unsafe static void ComputeDataM6200OscTiming(CDataM6200Osc* p, CDataSet* pDataSet)
	{
		CTimeTag* endTime = (CTimeTag*)((IntPtr)pDataSet + 160);
		dft(endTime, (CTimeTag*)((IntPtr)pDataSet + 120));
		double lastSample = *(int*)((IntPtr)pDataSet + 240);
		CDeviceInformation* information = (CDeviceInformation*)((IntPtr)pDataSet + 48);
		double duration;
		if (*(byte*)((IntPtr)information + 178) != 0)
		{
			duration = lastSample / *(int*)((IntPtr)information + 20);
		}
		else
		{
			duration = dfd(*(int*)((IntPtr)information + 152), lastSample);
		}
		dfo(endTime, duration);
		*(sbyte*)((IntPtr)pDataSet + 152) = 1;
		*(sbyte*)((IntPtr)pDataSet + 112) = 1;
		*(sbyte*)((IntPtr)pDataSet + 192) = 1;
		if (*(int*)((IntPtr)pDataSet + 68) == 0)
		{
			double secondSampleTime;
			if (*(byte*)((IntPtr)information + 178) != 0)
			{
				secondSampleTime = 1.0 / *(int*)((IntPtr)information + 20);
			}
			else
			{
				secondSampleTime = dfd(*(int*)((IntPtr)information + 152), 1.0);
			}
			double firstSampleTime;
			if (*(byte*)((IntPtr)information + 178) != 0)
			{
				firstSampleTime = 0.0 / *(int*)((IntPtr)information + 20);
			}
			else
			{
				firstSampleTime = dfd(*(int*)((IntPtr)information + 152), 0.0);
			}
			double samplePeriod = secondSampleTime - firstSampleTime;
			if (samplePeriod > 0.0)
			{
				int frequency = *(int*)((IntPtr)pDataSet + 64);
				int samplesPerCycle = (int)(1.0 / ((double)frequency * samplePeriod) + 0.5);
				samplesPerCycle = ((samplesPerCycle >= 12) ? ((samplesPerCycle >= 24) ? ((samplesPerCycle >= 48) ? ((samplesPerCycle < 96) ? 64 : 128) : 32) : 16) : 8);
				*(int*)((IntPtr)pDataSet + 68) = frequency * samplesPerCycle;
			}
		}
	}

	/// <summary>
	/// Works like AcceptM2001DOscChannelCounts, but digital counts are limited to 32 instead of 34.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AcceptDataM6200OscChannelCounts(CDataM6200Osc* p, CDataSet* pDataSet, int totalCount, int analogCount, int digitalCount, [MarshalAs(UnmanagedType.U1)] bool bComtradeMode)
	{
		if (bComtradeMode)
		{
			if (analogCount <= 16 && digitalCount <= 32)
			{
				cet(pDataSet, analogCount, digitalCount, 0);
				*(int*)((IntPtr)p + 16) = analogCount;
				*(int*)((IntPtr)p + 68) = analogCount;
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Follows the same steps, in the same order, as ComputeM6200AOscTiming.
	/// </summary>
	internal unsafe static void ComputeM6203AOscTiming(CM6203AOsc* p, CDataSet* pDataSet)
	{
		CTimeTag* endTime = (CTimeTag*)((IntPtr)pDataSet + 160);
		dft(endTime, (CTimeTag*)((IntPtr)pDataSet + 120));
		double lastSample = *(int*)((IntPtr)pDataSet + 240);
		CDeviceInformation* information = (CDeviceInformation*)((IntPtr)pDataSet + 48);
		double duration;
		if (*(byte*)((IntPtr)information + 178) != 0)
		{
			duration = lastSample / *(int*)((IntPtr)information + 20);
		}
		else
		{
			duration = dfd(*(int*)((IntPtr)information + 152), lastSample);
		}
		dfo(endTime, duration);
		*(sbyte*)((IntPtr)pDataSet + 152) = 1;
		*(sbyte*)((IntPtr)pDataSet + 112) = 1;
		*(sbyte*)((IntPtr)pDataSet + 192) = 1;
		if (*(int*)((IntPtr)pDataSet + 68) == 0)
		{
			double secondSampleTime;
			if (*(byte*)((IntPtr)information + 178) != 0)
			{
				secondSampleTime = 1.0 / *(int*)((IntPtr)information + 20);
			}
			else
			{
				secondSampleTime = dfd(*(int*)((IntPtr)information + 152), 1.0);
			}
			double firstSampleTime;
			if (*(byte*)((IntPtr)information + 178) != 0)
			{
				firstSampleTime = 0.0 / *(int*)((IntPtr)information + 20);
			}
			else
			{
				firstSampleTime = dfd(*(int*)((IntPtr)information + 152), 0.0);
			}
			double samplePeriod = secondSampleTime - firstSampleTime;
			if (samplePeriod > 0.0)
			{
				int frequency = *(int*)((IntPtr)pDataSet + 64);
				int samplesPerCycle = (int)(1.0 / ((double)frequency * samplePeriod) + 0.5);
				samplesPerCycle = ((samplesPerCycle >= 12) ? ((samplesPerCycle >= 24) ? ((samplesPerCycle >= 48) ? ((samplesPerCycle < 96) ? 64 : 128) : 32) : 16) : 8);
				*(int*)((IntPtr)pDataSet + 68) = frequency * samplesPerCycle;
			}
		}
	}

	/// <summary>
	/// Has no limit. In COMTRADE mode any counts are applied through cet and stored (analog at 16
	/// and 68, digital at 20), and true is returned. Otherwise it returns false with no change.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AcceptM6203AOscChannelCounts(CM6203AOsc* p, CDataSet* pDataSet, int totalCount, int analogCount, int digitalCount, [MarshalAs(UnmanagedType.U1)] bool bComtradeMode)
	{
		if (bComtradeMode)
		{
			if (analogCount != *(int*)((IntPtr)p + 16) || digitalCount != *(int*)((IntPtr)p + 20))
			{
				cet(pDataSet, analogCount, digitalCount, 0);
			}
			*(int*)((IntPtr)p + 16) = analogCount;
			*(int*)((IntPtr)p + 20) = digitalCount;
			cet(pDataSet, analogCount, digitalCount, 0);
			*(int*)((IntPtr)p + 16) = analogCount;
			*(int*)((IntPtr)p + 68) = analogCount;
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ctz(CM6280* p, CDataSet* pDataSet)
	{
		return true;
	}
}
