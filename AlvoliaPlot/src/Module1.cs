/*
 * Static helpers that act on native MFC-style objects through raw pointers, reaching each field by
 * a fixed byte offset. They cover several areas: error translation, dialog and list controls,
 * curve calculation on analog channel data, automatic axis tick generation, a growable float array
 * with archive serialization, colour mapping, and data set assembly. Record sets own their buffer
 * only while a flag byte is set, and each destructor and delete helper tests that flag before
 * freeing. For analog data, SetDataLength allocates storage before any conversion runs.
 * CalculateData then stores a pointer to the chosen result set at offset 172, and Clear later acts
 * on that pointer.
 */
using System;
using ATL;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

internal partial class Module1
{
    /// <summary>
    /// Turns an HRESULT into an MFC exception: the out-of-memory code becomes a memory exception
    /// and any other value becomes an OLE exception carrying hr. hr is never tested for success, so
    /// every call ends in a throw.
    /// </summary>
    internal static void ThrowOleError(int hr)
    {
        if (hr == -2147024882) // OutOfMemory
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static unsafe void Destruct(CObject* p)
    {
    }

    internal static unsafe void Serialize(CObject* p, CArchive* ar)
    {
    }

    internal static unsafe void operator_delete(void* p)
    {
        delete(p);
    }

    internal static unsafe void AssertValid(CObject* p)
    {
    }

    internal static unsafe void Dump(CObject* p, CDumpContext* dc)
    {
    }

    internal static unsafe void RegisterOleTerm()
    {
        // Each call adds another exit-time registration of AfxOleTerm.
        _atexit_m((delegate*<void>)(&AfxOleTerm));
    }

    internal static unsafe void DoDataExchange(CWnd* p, CDataExchange* pDX)
    {
    }

    internal static unsafe void DisableWindow(CWnd* p)
    {
        // Offset 32 holds the window handle throughout this code. The second argument 0 disables
        // the window; the overload below passes 1 to enable it.
        EnableWindow((HWND__*)(*(int*)((nint)p + 32)), 0);
    }

    internal static unsafe void EnableWindow(CWnd* p)
    {
        EnableWindow((HWND__*)(*(int*)((nint)p + 32)), 1);
    }

    internal static unsafe int DoModal(CDialog* p, uint nIDTemplate, CWnd* pParentWnd)
    {
        // The template ID is narrowed to 16 bits, so an ID of 65537 reaches the dialog as 1.
        return DoModal(p, (ushort)nIDTemplate, pParentWnd);
    }

    internal static unsafe void Destruct(CCheckListBox* p)
    {
        Destruct((CListBox*)p);
    }

    internal static unsafe CRuntimeClass* GetCheckListBoxClass()
    {
        return GetWndClass();
    }

    internal static unsafe void DoDataExchange(Analog6203* p, CDataExchange* pDX)
    {
        // Binds control ID 1001 to the check-list box embedded at offset 184. The select helpers
        // below reach that same list through offset 184.
        DDX_Control(pDX, 1001u, (CWnd*)((nint)p + 184));
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(Analog6203* p)
    {
        return GetAnalog6203MessageMap();
    }

    internal static unsafe void OnSelectAllMethod(Analog6203* p)
    {
        int i = 0;
        // 216 is 184 plus the 32-byte handle offset, so this is the embedded list's own window
        // handle. It is reread after each SetCheck rather than cached.
        HWND__* m_hWnd = (HWND__*)(*(int*)((nint)p + 216));
        // The item count is read again on every pass, so the loop stops at the list's live count.
        // Every item is set to check state 1.
        if (0 < SendMessageA(m_hWnd, 395u, 0u, 0))
        {
            CCheckListBox* channelList = (CCheckListBox*)((nint)p + 184);
            // The do-while only runs after the count test above, so an empty list gets no SetCheck
            // call.
            do
            {
                SetCheck(channelList, i, 1);
                ++i;
                m_hWnd = (HWND__*)(*(int*)((nint)p + 216));
            }
            while (i < SendMessageA(m_hWnd, 395u, 0u, 0));
        }
    }

    /// <summary>
    /// Unchecks every item in the embedded list; with zero items nothing is sent beyond the count
    /// query.
    /// </summary>
    internal static unsafe void OnSelectClearMethod(Analog6203* p)
    {
        int i = 0;
        HWND__* m_hWnd = (HWND__*)(*(int*)((nint)p + 216));
        if (0 < SendMessageA(m_hWnd, 395u, 0u, 0))
        {
            CCheckListBox* channelList = (CCheckListBox*)((nint)p + 184);
            do
            {
                // Same walk as the method above, but every item is set to check state 0.
                SetCheck(channelList, i, 0);
                ++i;
                m_hWnd = (HWND__*)(*(int*)((nint)p + 216));
            }
            while (i < SendMessageA(m_hWnd, 395u, 0u, 0));
        }
    }

    /// <summary>
    /// Four floats from offset 8 start at zero, and the float at 24 starts at 1; AddData later
    /// overwrites it with a ratio. Clearing the flag byte at offset 0 marks the set as owning no
    /// buffer, so Destruct frees nothing for a fresh set.
    /// </summary>
    internal static unsafe CVectorRecordSet* Construct(CVectorRecordSet* p)
    {
        *(float*)((nint)p + 8) = 0f;
        *(float*)((nint)p + 12) = 0f;
        *(float*)((nint)p + 16) = 0f;
        *(float*)((nint)p + 20) = 0f;
        *(sbyte*)p = 0;
        *(float*)((nint)p + 24) = 1f;
        *(float*)((nint)p + 28) = 0f;
        return p;
    }

    internal static unsafe void Destruct(CVectorRecordSet* p)
    {
        // The buffer pointer at offset 4 is freed only while the ownership flag at offset 0 is
        // set.
        if (*(byte*)p != 0)
        {
            AfxFreeMemory((void*)(*(int*)((nint)p + 4)));
        }
    }

    internal static unsafe void SetDataLength(CDataRecordSet* p, int length)
    {
        uint min;
        // The byte count is four per element. Any length whose product would not fit in 32 bits,
        // including every negative length (seen as unsigned), requests 0xffffffff instead of a
        // wrapped size. For example, 1000 gives 4000 bytes, and -1 becomes 0xffffffff.
        if ((uint)length <= 0x3fffffffu)
        {
            min = (uint)(length << 2);
        }
        else
        {
            min = 0xffffffffu;
        }
        *(int*)((nint)p + 8) = (int)AfxAllocMemory(min);
        *(sbyte*)((nint)p + 4) = 1;
        *(sbyte*)((nint)p + 26) = 1;
        *(sbyte*)((nint)p + 24) = 32;
    }

    /// <summary>
    /// Starts with the ownership flag at offset 4 cleared, so no buffer is freed until
    /// SetDataLength has allocated one. The floats at 12, 16 and 20 start at -1, 1 and 1.
    /// </summary>
    internal static unsafe CDataRecordSet* Construct(CDataRecordSet* p)
    {
        *(float*)((nint)p + 12) = -1f;
        *(float*)((nint)p + 16) = 1f;
        *(float*)((nint)p + 20) = 1f;
        *(sbyte*)((nint)p + 4) = 0;
        *(sbyte*)((nint)p + 27) = 0;
        return p;
    }

    internal static unsafe void Destruct(CDataRecordSet* p)
    {
        if (*(byte*)((nint)p + 4) != 0)
        {
            AfxFreeMemory((void*)(*(int*)((nint)p + 8)));
        }
    }

    /// <summary>
    /// Stores the length at offset 176 and allocates the primary record set at offset 8.
    /// CalculateData and Prepare take their length from offset 180, which this method does not
    /// write.
    /// </summary>
    internal static unsafe void Initialize(CAnalogData* p, int dataLength)
    {
        *(int*)((nint)p + 176) = dataLength;
        SetDataLength((CDataRecordSet*)((nint)p + 8), dataLength);
    }

    /// <summary>
    /// Frees the owned buffer exactly as Destruct does. Bit 0 of A_0 then decides whether the
    /// 36-byte object itself is released: 1 destroys and frees it, while 0 only destroys it. p is
    /// returned either way.
    /// </summary>
    internal static unsafe void* operator_delete(CDataRecordSet* p, uint A_0)
    {
        if (*(byte*)((nint)p + 4) != 0)
        {
            AfxFreeMemory((void*)(*(int*)((nint)p + 8)));
        }
        if ((A_0 & 1) != 0)
        {
            delete((void*)p, 36u);
        }
        return (void*)p;
    }

    /// <summary>
    /// curveType picks which record set becomes the current result, and its address is stored at
    /// offset 172 for Clear. Type 1 smooths the raw set at offset 8 into offset 44. Types 2, 3 and
    /// 4 first convert the raw data into the vector set at offset 192, then derive into offset 80,
    /// 116 and 80 respectively. Any other type just points at the raw set.
    /// </summary>
    internal static unsafe void CalculateData(CAnalogData* p, int curveType)
    {
        int length = *(int*)((nint)p + 180);
        CDataRecordSet* dataRecordSet = (CDataRecordSet*)((nint)p + 8);
        CVectorRecordSet* vectorRecordSet = (CVectorRecordSet*)((nint)p + 192);
        switch (curveType)
        {
            case 1:
                CDataRecordSet* smoothedRecordSet = (CDataRecordSet*)((nint)p + 44);
                *(int*)((nint)p + 172) = (int)smoothedRecordSet;
                Smooth(length, smoothedRecordSet, dataRecordSet);
                break;
            case 2:
                CDataRecordSet* threePhaseRecordSet = (CDataRecordSet*)((nint)p + 80);
                *(int*)((nint)p + 172) = (int)threePhaseRecordSet;
                Convert(length, vectorRecordSet, dataRecordSet, 1);
                Convert10to3(length, threePhaseRecordSet, vectorRecordSet);
                break;
            case 3:
                CDataRecordSet* sixPhaseRecordSet = (CDataRecordSet*)((nint)p + 116);
                *(int*)((nint)p + 172) = (int)sixPhaseRecordSet;
                Convert(length, vectorRecordSet, dataRecordSet, 1);
                Convert10to6(length, sixPhaseRecordSet, vectorRecordSet);
                break;
            // Types 2 and 4 share the set at offset 80, so computing one replaces the other's
            // result.
            case 4:
                CDataRecordSet* positiveRecordSet = (CDataRecordSet*)((nint)p + 80);
                *(int*)((nint)p + 172) = (int)positiveRecordSet;
                Convert(length, vectorRecordSet, dataRecordSet, 1);
                Convert10toPositive(length, positiveRecordSet, vectorRecordSet);
                break;
            default:
                *(int*)((nint)p + 172) = (int)dataRecordSet;
                break;
        }
    }

    internal static unsafe void Prepare(CAnalogData* p)
    {
        // Runs the same raw-to-vector conversion that curve types 2 to 4 perform, so the vector
        // set at offset 192 is filled ahead of time.
        Convert(*(int*)((nint)p + 180), (CVectorRecordSet*)((nint)p + 192), (CDataRecordSet*)((nint)p + 8), 1);
    }

    internal static unsafe void CalculateData(CAnalogData* p, float position, CVector* pVector)
    {
        CVectorRecordSet* threePhaseRecordSet = (CVectorRecordSet*)((nint)p + 192);
        // The first byte of the vector set is its ownership flag. While it is zero, no converted
        // data exists yet, so the conversion runs first. Repeated calls reuse the converted data.
        if (*(byte*)threePhaseRecordSet == 0)
        {
            Convert(*(int*)((nint)p + 180), threePhaseRecordSet, (CDataRecordSet*)((nint)p + 8), 1);
        }
        Convert(position, threePhaseRecordSet, pVector);
    }

    internal static unsafe void Clear(CAnalogData* p)
    {
        // The record set acted on is the one CalculateData last stored at offset 172. The byte at
        // offset 188 gates the call.
        if (*(byte*)((nint)p + 188) != 0)
        {
            Clear((CDataRecordSet*)(*(int*)((nint)p + 172)));
        }
    }

    internal static unsafe void CalculateData(CPowerFactorData* p)
    {
        // Forwards to the CAnalogData overload that takes only the object.
        CalculateData((CAnalogData*)p);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSingleChar(ATL.an* str1, sbyte ch2)
    {
        // Length is tested first, so GetAt(0) is never reached on an empty string. "A" with 'A'
        // gives true, while "AB" or "" gives false.
        return GetLength((ATL.ao*)str1) == 1 && GetAt((ATL.ao*)str1, 0) == ch2;
    }

    internal static unsafe void Destruct(CAnalogDigitalGraphic* p)
    {
        Destruct((CGraphic*)p);
    }

    /// <summary>
    /// Builds seven labels at offsets 0, 40, 148, 256, 364, 472 and 580. The first is inset one
    /// pixel on every side, and the smaller ones use half the size with truncating division. For
    /// x=0, y=0, width 100 and height 40, the half size is 50 by 20. The label at 148 sits at
    /// (98,1), the one at 256 at (98,39), the one at 364 at (6,39), and the one at 472 at (43,39),
    /// since 100/3 is 33.
    /// </summary>
    internal static unsafe void Initialize(CAnalogLabel* p, int x, int y, int width, int height)
    {
        CreateLabel((CGraphic*)p, x + 1, y + 1, width - 2, height - 2);
        CreateLabel((CGraphic*)((nint)p + 40), x + 4, y + 1, width, height);
        int width2 = width / 2;
        int height2 = height / 2;
        CreateLabel((CGraphic*)((nint)p + 580), x + 6, y + 14, width2, height2);
        CreateLabel((CGraphic*)((nint)p + 148), width + x - 2, y + 1, width2, height2);
        CreateLabel((CGraphic*)((nint)p + 256), width + x - 2, height + y - 1, width2, height2);
        CreateLabel((CGraphic*)((nint)p + 364), x + 6, height + y - 1, width2, height2);
        CreateLabel((CGraphic*)((nint)p + 472), x + width / 3 + 10, height + y - 1, width2, height2);
    }

    internal static unsafe int memcpy_s(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        // A zero source size succeeds before any pointer is checked, so null pointers are accepted
        // when nothing is copied.
        if (_SourceSize == 0)
        {
            return 0;
        }
        if (_Destination == null)
        {
            *(int*)_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_Source != null && _DestinationSize >= _SourceSize)
        {
            memcpy(_Destination, _Source, _SourceSize);
            return 0;
        }
        // When the copy cannot happen, the destination is zeroed before the error is returned. A
        // 12-byte source into an 8-byte destination clears those 8 bytes and returns 34.
        memset(_Destination, 0, _DestinationSize);
        if (_Source == null)
        {
            *(int*)_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_DestinationSize < _SourceSize)
        {
            *(int*)_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }
        return 22;
    }

    /// <summary>
    /// Codes 0 and 80 pass through and are returned. Code 12 raises a memory exception, and every
    /// other code raises an invalid-argument exception, so only 0 and 80 ever return.
    /// </summary>
    internal static int AfxCrtErrorCheck(int error)
    {
        switch (error)
        {
            case 0:
            case 80:
                break;
            case 12:
                AfxThrowMemoryException();
                break;
            default:
                AfxThrowInvalidArgException();
                break;
        }
        return error;
    }

    /// <summary>
    /// Orders the two bounds, so swapped arguments still give the larger value at offset 8 and the
    /// smaller at offset 4. Construct(p, 0, 10) stores max 10 and min 0.
    /// </summary>
    internal static unsafe void Construct(CAutoCoordinate* p, float max, float min)
    {
        if ((double)max > (double)min)
        {
            *(float*)((nint)p + 8) = max;
        }
        else
        {
            *(float*)((nint)p + 8) = min;
        }
        if ((double)min < (double)max)
        {
            *(float*)((nint)p + 4) = min;
        }
        else
        {
            *(float*)((nint)p + 4) = max;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Remark(CAutoCoordinate* p, int scale)
    {
        // An empty or inverted range returns false and leaves the tick array at offset 20
        // untouched.
        float range = (float)((double)(*(float*)((nint)p + 8)) - (double)(*(float*)((nint)p + 4)));
        if (range <= 0f)
        {
            return false;
        }
        // The magnitude is the integer part of log10(range/scale), with a 0.1 tolerance so values
        // just under an integer round up. For example, an exponent of 0.95 gives magnitude 1, and
        // an exponent of -0.5 gives -1.
        double exponent = log10((double)range / (double)(float)scale);
        int magnitude;
        if (exponent >= 0.0)
        {
            magnitude = (int)(exponent + 0.10000000149011612);
        }
        else
        {
            magnitude = (int)(exponent - 0.10000000149011612) - 1;
        }
        double mantissa = (float)Math.Pow(10.0, (float)(exponent - magnitude));
        double scaleValue = (float)Math.Pow(10.0, (float)magnitude);
        int val = (int)(mantissa + 0.10000000149011612);
        // The leading digit picks the step multiplier: 1 gives 2, 2 to 4 give 5, 5 to 9 give 10,
        // 10 or more give 20, and below 1 gives 1. With min 0, max 100 and scale 10, the exponent
        // is 1, the magnitude is 1, val is 1 and mul is 2, so the step is 20.
        int mul = 20;
        if (val < 10)
        {
            mul = 10;
        }
        if (val < 5)
        {
            mul = 5;
        }
        if (val < 2)
        {
            mul = 2;
        }
        if (val < 1)
        {
            mul = 1;
        }
        float stepSize = (float)(mul * scaleValue);
        co* remarkTemp = (co*)((nint)p + 20);
        SetSize(remarkTemp, 0, -1);
        float startStep = *(float*)((nint)p + 4);
        float maxStep = *(float*)((nint)p + 8);
        if ((double)startStep < (double)maxStep)
        {
            do
            {
                float rounding;
                if (startStep >= 0f)
                {
                    rounding = 0.01f;
                }
                else
                {
                    rounding = -0.01f;
                }
                // Snaps the running value to a multiple of the step, truncating toward zero after
                // a 0.01 nudge away from zero. Only values strictly between min and max are added,
                // so the example yields ticks 20, 40, 60 and 80, with neither 0 nor 100.
                startStep = (float)((double)(float)(int)((double)startStep / (double)stepSize + rounding) * (double)stepSize);
                if ((double)startStep > (double)(*(float*)((nint)p + 4)) && (double)startStep < (double)maxStep)
                {
                    Add(remarkTemp, startStep);
                }
                startStep = (float)((double)startStep + (double)stepSize);
                maxStep = *(float*)((nint)p + 8);
            }
            while ((double)startStep < (double)maxStep);
        }
        return true;
    }

    internal static unsafe int GetRemarkCount(CAutoCoordinate* p)
    {
        // Offset 28 is the tick array at offset 20 plus 8, which is the size field that SetSize
        // maintains.
        return *(int*)((nint)p + 28);
    }

    internal static unsafe void Serialize(co* p, CArchive* A_0)
    {
        // Bit 0 of the archive's mode word is clear when storing: the count is written, then the
        // elements. When it is set, the count is read and the array is resized before
        // SerializeElements, so the buffer can hold what is read into it.
        if ((*(int*)((nint)A_0 + 24) & 1) == 0)
        {
            Write(A_0, (uint)(*(int*)((nint)p + 8)));
        }
        else
        {
            uint length = Read(A_0);
            SetSize(p, (int)length, -1);
        }
        SerializeElements(A_0, (float*)(*(int*)((nint)p + 4)), *(int*)((nint)p + 8));
    }

    /// <summary>
    /// The array keeps its data pointer at offset 4, size at 8, capacity at 12 and grow-by at 16. A
    /// negative size throws. A negative nGrowBy keeps the stored value. A size of zero frees the
    /// buffer and zeros both counts.
    /// </summary>
    internal static unsafe void SetSize(co* p, int nNewSize, int nGrowBy)
    {
        if (nNewSize < 0)
        {
            AfxThrowInvalidArgException();
        }
        if (nGrowBy >= 0)
        {
            *(int*)((nint)p + 16) = nGrowBy;
        }
        if (nNewSize == 0)
        {
            void* dataPointer = (void*)(*(int*)((nint)p + 4));
            if (dataPointer != null)
            {
                AfxFreeMemory(dataPointer);
                *(int*)((nint)p + 4) = 0;
            }
            *(int*)((nint)p + 12) = 0;
            *(int*)((nint)p + 8) = 0;
        }
        else
        {
            float* dataPointer = (float*)(*(int*)((nint)p + 4));
            int maxSize;
            float* newData;
            // A first allocation takes the larger of the requested size and grow-by as capacity,
            // and zeroes the whole buffer.
            if (dataPointer == null)
            {
                int minSize = *(int*)((nint)p + 16);
                if (nNewSize <= minSize)
                {
                    maxSize = minSize;
                }
                else
                {
                    maxSize = nNewSize;
                }
                newData = (float*)AfxAllocMemory((uint)(maxSize * 4));
                *(int*)((nint)p + 4) = (int)newData;
                memset(newData, 0, (uint)(maxSize * 4));
                *(int*)((nint)p + 8) = nNewSize;
                *(int*)((nint)p + 12) = maxSize;
            }
            else
            {
                int currentMaxSize = *(int*)((nint)p + 12);
                // Within capacity, only the newly exposed tail is zeroed. Shrinking just lowers
                // the size and keeps the memory.
                if (nNewSize <= currentMaxSize)
                {
                    int dataSize = *(int*)((nint)p + 8);
                    if (nNewSize > dataSize)
                    {
                        memset(dataPointer + dataSize, 0, (uint)((nNewSize - dataSize) << 2));
                    }
                    *(int*)((nint)p + 8) = nNewSize;
                }
                else
                {
                    nGrowBy = *(int*)((nint)p + 16);
                    // With grow-by zero, growth is one eighth of the current size, clamped to the
                    // range 4 to 1024. For example, at size 100 and capacity 100, a request for
                    // 101 grows by 12, giving capacity 112.
                    if (nGrowBy == 0)
                    {
                        int unfixedSize = *(int*)((nint)p + 8) / 8;
                        int minFixedSize;
                        if (unfixedSize < 4)
                        {
                            minFixedSize = 4;
                        }
                        else
                        {
                            int val1;
                            if (unfixedSize <= 1024)
                            {
                                val1 = unfixedSize;
                            }
                            else
                            {
                                val1 = 1024;
                            }
                            minFixedSize = val1;
                        }
                        nGrowBy = minFixedSize;
                    }
                    int minFreedSize = nGrowBy + currentMaxSize;
                    int newFreedSize;
                    if (nNewSize >= minFreedSize)
                    {
                        newFreedSize = nNewSize;
                    }
                    else
                    {
                        newFreedSize = minFreedSize;
                    }
                    maxSize = newFreedSize;
                    if (newFreedSize < currentMaxSize)
                    {
                        AfxThrowInvalidArgException();
                    }
                    newData = (float*)AfxAllocMemory((uint)(newFreedSize * 4));
                    // The old elements are copied with a checked copy that throws on failure. Only
                    // the range from the old size up to nNewSize is zeroed, and the old buffer is
                    // freed after the copy.
                    AfxCrtErrorCheck(memcpy_s(newData, (uint)(newFreedSize * 4), (void*)(*(int*)((nint)p + 4)), (uint)(*(int*)((nint)p + 8) << 2)));
                    int dataSize = *(int*)((nint)p + 8);
                    memset(newData + dataSize, 0, (uint)((nNewSize - dataSize) << 2));
                    AfxFreeMemory((void*)(*(int*)((nint)p + 4)));
                    *(int*)((nint)p + 4) = (int)newData;
                    *(int*)((nint)p + 8) = nNewSize;
                    *(int*)((nint)p + 12) = maxSize;
                }
            }
        }
    }

    internal static unsafe void SerializeElements(CArchive* ar, float* pElements, int nCount)
    {
        // A null pointer is accepted only when the count is zero.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint remainderSize = (uint)nCount;
            float* convertedArray = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    int byteSize;
                    // Transfers at most 0x1fffffff elements per call, so the byte count (at most
                    // 0x7ffffffc) always fits in an unsigned 32-bit value. A count of 10 moves in
                    // a single 40-byte chunk.
                    if (remainderSize >= 0x1fffffff)
                    {
                        byteSize = 0x1fffffff;
                    }
                    else
                    {
                        byteSize = (int)remainderSize;
                    }
                    uint writeSize = (uint)byteSize;
                    Write(ar, (void*)convertedArray, writeSize * 4u);
                    remainderSize -= writeSize;
                    convertedArray = (float*)((int)(writeSize * 4u) + (nint)convertedArray);
                }
                while (remainderSize > 0u);
            }
        }
        else
        {
            uint remainderSize = (uint)nCount;
            float* convertedArray = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int byteSize;
                    if (remainderSize >= 0x1fffffff)
                    {
                        byteSize = 0x1fffffff;
                    }
                    else
                    {
                        byteSize = (int)remainderSize;
                    }
                    uint readSize = (uint)byteSize;
                    uint remaining = readSize * 4u;
                    // A short read raises an archive exception with code 3 instead of leaving a
                    // partly filled array unreported.
                    if (Read(ar, (void*)convertedArray, remaining) != remaining)
                    {
                        AfxThrowArchiveException(3, 0);
                        break;
                    }
                    remainderSize -= readSize;
                    convertedArray = (float*)((int)(readSize * 4u) + (nint)convertedArray);
                }
                while (remainderSize > 0);
            }
        }
    }

    // CAnalogMeter methods

    internal static unsafe void OnSize(CWnd* p)
    {
        Default(p);
    }

    internal static unsafe CRuntimeClass* GetAnalogMeterClass()
    {
        return GetWndClass();
    }

    // CDialogAppPowerPF methods

    internal static unsafe void Initialize(CDialogAppPowerPF* p, CGraphSet* GraphSet)
    {
        *(int*)((nint)p + 168) = (int)GraphSet;
        InitializeDialog(p, 0);
    }

    internal static unsafe void DoDataExchange(CDialogAppPowerPF* p, CDataExchange* pDX)
    {
        // Binds IDs 1066 to 1071 to six controls embedded at a 128-byte stride starting at offset
        // 176.
        DDX_Control(pDX, 1066u, (CWnd*)((nint)p + 176));
        DDX_Control(pDX, 1067u, (CWnd*)((nint)p + 304));
        DDX_Control(pDX, 1068u, (CWnd*)((nint)p + 432));
        DDX_Control(pDX, 1069u, (CWnd*)((nint)p + 560));
        DDX_Control(pDX, 1070u, (CWnd*)((nint)p + 688));
        DDX_Control(pDX, 1071u, (CWnd*)((nint)p + 816));
    }

    internal static unsafe void Invalidate(CDialogAppPowerPF* p)
    {
        // Marks the whole client area for repainting without erasing the background.
        InvalidateRect((HWND__*)(*(int*)((nint)p + 32)), null, 0);
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CDialogAppPowerPF* p)
    {
        return GetPowerPFMessageMap();
    }

    internal static unsafe int OnInitDialog(CDialogAppPowerPF *p)
    {
        CDialog* dialog = (CDialog*)p;
        OnInitDialog(dialog);
        // Returns 1 whatever the base OnInitDialog returned.
        return 1;
    }

    internal static unsafe int GetChildState(CMDIChildWnd* p)
    {
        return 0;
    }

    internal static unsafe CRuntimeClass* GetChildFrameClass()
    {
        return GetMDIChildWndClass();
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CChildFrame* p)
    {
        return GetChildFrameMessageMap();
    }

    // CChildFrame methods

    internal static unsafe void DoDataExchange(CMDIChildWnd* p)
    {
        DoInputDataExchange((CFrameWnd*)p);
    }

    internal static unsafe int PreCreateWindow(CChildFrame *p, tagCREATESTRUCTA* cs)
    {
        *(int*)((nint)cs + 32) &= -32769;

        // Normalizes the base result to 1 or 0.
        if (PreCreateWindow((CMDIChildWnd*)p, cs) != 0)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    internal static unsafe void OnSize(CChildFrame* p, uint nType, int cx, int cy)
    {
        OnSize((CMDIChildWnd*)p, nType, cx, cy);
    }

    internal static unsafe void ActivateFrame(CChildFrame* p, int nCmdShow)
    {
        // nCmdShow is ignored; the frame is always activated with 3.
        ActivateFrame((CMDIChildWnd*)p, 3);
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CColorLabel* p)
    {
        return GetColorLabelMessageMap();
    }

    /// <summary>
    /// Stores the new colour at offset 136, releases the old brush held by the wrapper at offset
    /// 128, then attaches a new solid brush made from that colour. Finally it repaints without
    /// erasing.
    /// </summary>
    internal static unsafe void SetColor(CColorLabel* p, uint color)
    {
        *(int*)((nint)p + 136) = (int)color;
        CGdiObject* m_pBrush = (CGdiObject*)((nint)p + 128);
        DeleteObject(m_pBrush);
        uint currentColor = (uint)(*(int*)((nint)p + 136));
        Attach(m_pBrush, (void*)CreateSolidBrush(currentColor));
        InvalidateRect((HWND__*)(*(int*)((nint)p + 32)), null, 0);
    }

    internal static unsafe HBRUSH__* CtlColor(CColorLabel* p, CDC* pDC, uint nCtlColor)
    {
        CBrush* m_pBrush = (CBrush*)((nint)p + 128);
        HBRUSH__* m_hObject;
        if (m_pBrush == null)
        {
            m_hObject = null;
        }
        else
        {
            // Returns the handle of the label's brush, ignoring pDC and nCtlColor, so the brush
            // from SetColor is the one handed back.
            m_hObject = (HBRUSH__*)(*(int*)((nint)m_pBrush + 4));
        }
        return m_hObject;
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CColorListBox* p)
    {
        return GetColorListBoxMessageMap();
    }

    internal static unsafe void OnMeasureItem(CColorListBox* p, tagMEASUREITEMSTRUCT* lpMeasureItemStruct)
    {
        *(int*)((nint)lpMeasureItemStruct + 16) = GetSystemMetrics(72);
    }

    internal static unsafe int AddString(CColorListBox* p, sbyte* lpszItem, uint rgb)
    {
        HWND__* m_hWnd = (HWND__*)(*(int*)((nint)p + 32));

        // A non-negative result is the new item's index, and message 410 attaches rgb to that
        // index. A negative result is returned as-is, and no colour is stored.
        int nIndex = SendMessageA(m_hWnd, 384u, 0u, (int)lpszItem);
        if (nIndex >= 0)
        {
            SendMessageA((HWND__*)(*(int*)((nint)p + 32)), 410u, (uint)nIndex, (int)rgb);
        }

        return nIndex;
    }

    internal static unsafe void SetItemColor(CColorListBox* p, int nIndex, uint rgb)
    {
        SendMessageA((HWND__*)(*(int*)((nint)p + 32)), 410u, (uint)nIndex, (int)rgb);
        // After storing the colour, the control is redrawn so the change shows at once.
        RedrawWindow((HWND__*)(*(int*)((nint)p + 32)), null, null, 261u);
    }

    /// <summary>
    /// Values 0 to 5 map to system colours, and 6 to 24 map to fixed colour values. Any other value
    /// falls back to the same colour as 15.
    /// </summary>
    internal static uint GetColorRef(ITEM_COLOR lParam)
    {
        switch (lParam)
        {
            case (ITEM_COLOR)0:
                return GetSysColor(5);
            case (ITEM_COLOR)1:
                return GetSysColor(8);
            case (ITEM_COLOR)2:
                return GetSysColor(2);
            case (ITEM_COLOR)3:
                return GetSysColor(14);
            case (ITEM_COLOR)4:
                return GetSysColor(3);
            case (ITEM_COLOR)5:
                return GetSysColor(19);
            case (ITEM_COLOR)6:
                return 0u;
            case (ITEM_COLOR)7:
                return 16711680u;
            case (ITEM_COLOR)8:
                return 65280u;
            case (ITEM_COLOR)9:
                return 16776960u;
            case (ITEM_COLOR)10:
                return 255u;
            case (ITEM_COLOR)11:
                return 16711935u;
            case (ITEM_COLOR)12:
                return 65535u;
            case (ITEM_COLOR)13:
                return 16777215u;
            case (ITEM_COLOR)14:
                return 8388608u;
            case (ITEM_COLOR)15:
                return 32768u;
            case (ITEM_COLOR)16:
                return 8421376u;
            case (ITEM_COLOR)17:
                return 128u;
            case (ITEM_COLOR)18:
                return 8388736u;
            case (ITEM_COLOR)19:
                return 32896u;
            case (ITEM_COLOR)20:
                return 8421504u;
            case (ITEM_COLOR)21:
                return 12632256u;
            case (ITEM_COLOR)22:
                return 15780518u;
            case (ITEM_COLOR)23:
                return 15793151u;
            case (ITEM_COLOR)24:
                return 10789024u;
            default:
                return 32768u;
        }
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CColorListCtrl* p)
    {
        return GetColorListCtrlMessageMap();
    }

    internal static unsafe void OnDestroy(CColorListCtrl* p)
    {
        // Items are removed while the window still exists, before the base OnDestroy runs.
        DeleteAllItems(p);
        OnDestroy((CWnd*)p);
    }

    internal static unsafe int OnEraseBkgnd(CColorListCtrl* p, CDC* pDC)
    {
        // The first call only sets the flag at offset 152 and reports the background as erased.
        // Every later call goes to default handling.
        if (*(byte*)((nint)p + 152) == 0)
        {
            *(sbyte*)((nint)p + 152) = 1;
            return 1;
        }
        else
        {
            return Default((CWnd*)p);
        }
    }

    internal static unsafe int DeleteAllItems(CColorListCtrl* p)
    {
        HWND__* m_hWnd = (HWND__*)(*(int*)((nint)p + 32));
        // Repeatedly removes item 0 until message 4100 returns zero, so items are never addressed
        // by a stale index. It always returns 1.
        if (SendMessageA(m_hWnd, 4100u, 0u, 0) != 0)
        {
            do
            {
                DeleteItem(p, 0);
                m_hWnd = (HWND__*)(*(int*)((nint)p + 32));
            }
            while (SendMessageA(m_hWnd, 4100u, 0u, 0) != 0);
        }
        return 1;
    }

    internal static unsafe void OnSetFocus(CColorListCtrl* p, CWnd* pNewWnd)
    {
        SendMessageA((HWND__*)(*(int*)((nint)p + 32)), 15u, 0u, 0);
        Default((CWnd*)p);
        // The tooltip is removed only when the other window is null or is not a child of this
        // control, and the low two style bits equal 1.
        if (pNewWnd == null || (nint)FromHandle(GetParent((HWND__*)(*(int*)((nint)pNewWnd + 32)))) != (nint)p)
        {
            if ((GetStyle((CWnd*)p) & 3u) == 1u)
            {
                DeleteTooltip(p);
            }
        }
    }

    internal static unsafe void OnKillFocus(CColorListCtrl* p, CWnd* pOldWnd)
    {
        OnKillFocus((CWnd*)p, pOldWnd);
        // Same tooltip rule as OnSetFocus, applied after the base kill-focus handling.
        if (pOldWnd == null || (nint)FromHandle(GetParent((HWND__*)(*(int*)((nint)pOldWnd + 32)))) != (nint)p)
        {
            if ((GetStyle((CWnd*)p) & 3u) == 1u)
            {
                DeleteTooltip(p);
            }
        }
    }

    internal static unsafe void OnSize(CColorListCtrl *p, uint nType, int cx, int cy)
    {
        Default((CWnd*)p);

        // The extra redraw after resizing happens only when offset 144 is nonzero.
        if (*(int*)((nint)p + 144) != 0)
        {
            RedrawWindow((HWND__*)(*(int*)((nint)p + 32)), null, null, 261u);
        }
    }

    /// <summary>
    /// The first analog names go to the map at offset 132 with the analog colours. The next
    /// input+output names, starting at index analog, go to the map at offset 208 with the digital
    /// colours. Colour sets are 8 bytes apart. With analog 3, input 2 and output 1, names 0 to 2
    /// are analog and names 3 to 5 are digital.
    /// </summary>
    internal static unsafe void SetColor(CGraphColorSet *gcs, CColorSet* pAnalog, CColorSet* pDigital, int analog, int input, int output, sbyte** names)
    {
        int i = 0;

        if (0 < analog)
        {
            ap* mapping = (ap*)((nint)gcs + 132);
            CColorSet* analogColorSet = pAnalog;
            do
            {
                Add(mapping, names[i], analogColorSet);
                ++i;
                analogColorSet = (CColorSet*)((nint)analogColorSet + 8);
            }
            while (i < analog);
        }

        if (0 < output + input)
        {
            ap* mapping = (ap*)((nint)gcs + 208);
            CColorSet* digitalColorSet = pDigital;
            int nameIndex = analog;
            int remaining = output + input;
            do
            {
                Add(mapping, names[nameIndex], digitalColorSet);
                ++nameIndex;
                digitalColorSet = (CColorSet*)((nint)digitalColorSet + 8);
                remaining -= 1;
            }
            while ((uint)remaining > 0u);
        }

        *(int*)((nint)gcs + 120) = analog;
        *(int*)((nint)gcs + 124) = input;
        *(int*)((nint)gcs + 128) = output;
    }

    internal static unsafe void Add(CAttribute* p, CColorSet* pColor)
    {
        *(int*)p = (int)pColor;
    }

    /// <summary>
    /// The count at offset 0 is the slot index. The object goes into the pointer array at offset
    /// 24, a fresh copy of the key goes into the array at offset 4, and the map at offset 44 links
    /// the key to the object. The count rises only after all three are written, so they share one
    /// index.
    /// </summary>
    internal static unsafe CColorSet* Add(ap* p, sbyte* key, CColorSet* @object)
    {
        SetAtGrow((CPtrArray*)((nint)p + 24), *(int*)p, (void*)@object);
        ATL.an* pColorSetChannelName2 = (ATL.an*)@new(4u);
        bool noError = false;
        ATL.an* pColorSetChannelName;
        try
        {
            if (pColorSetChannelName2 != null)
            {
                pColorSetChannelName = ConstructString(pColorSetChannelName2, key);
            }
            else
            {
                pColorSetChannelName = null;
            }
            noError = true;
        }
        finally
        {
            // If ConstructString throws, the 4-byte allocation is released. On success the string
            // is owned by the name array.
            if (!noError)
            {
                delete((void*)pColorSetChannelName2, 4u);
            }
        }

        SetAtGrow((CPtrArray*)((nint)p + 4), *(int*)p, (void*)pColorSetChannelName);
        *(int*)GetValueSlot((CMapStringToPtr*)((nint)p + 44), key) = (int)@object;
        *(int*)p = *(int*)p + 1;
        return @object;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Read(CDataProcess* p, CDataSet* pDataSet, sbyte* pBuffer)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadData(CDataProcess* p, CDataSet* pDataSet, sbyte* pBuffer)
    {
        return true;
    }

    internal static unsafe void SetOffsetArray(CDataProcess* p, int* offsetArray)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Write(CDataProcess* p, CDataSet* pDataSet, CFile* @file)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WriteData(CDataProcess* p, CDataSet* pDataSet, CFile* @file)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Prepare(CDataProcess* p, CDataSet* pDataSet)
    {
        return true;
    }

    internal static unsafe void Normalize(CDataProcess* p, CDataSet* pDataSet, int curveType)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Read(CDataM6200* p, CDataSet* pDataSet, int totalCount, int analogCount, int digitalCount, [MarshalAs(UnmanagedType.U1)] bool bComtradeMode)
    {
        if (bComtradeMode == true)
        {
            // Succeeds only in COMTRADE mode and when both counts fit the limits at offsets 16 and
            // 20. The analog limit then shrinks to analogCount, so with a limit of 8, a call with
            // 6 succeeds and a later call with 7 fails.
            if (analogCount <= *(int*)((nint)p + 16) && digitalCount <= *(int*)((nint)p + 20))
            {
                SetDataCount(pDataSet, analogCount, 0, 0);
                *(int*)((nint)p + 16) = analogCount;
                *(int*)((nint)p + 68) = analogCount;
                return true;
            }
            return false;
        }
        return false;
    }

    internal static unsafe void** GetNext(CPtrList* p, __POSITION** rPosition)
    {
        // A position is the node address: the node's first field links to the next node and its
        // data sits at offset 8. A null position throws. Otherwise rPosition advances and the data
        // slot is returned.
        CPtrList.CNode* node = (CPtrList.CNode*)(*(int*)rPosition);
        if (node == null)
        {
            AfxThrowInvalidArgException();
        }
        *(int*)rPosition = *(int*)node;
        return (void**)((nint)node + 8);
    }

    internal static unsafe void** GetAt(CPtrList *p, __POSITION* position)
    {
        if (position == null)
        {
            AfxThrowInvalidArgException();
        }
        // Returns the same data slot as GetNext without moving the position.
        return (void**)((nint)position + 8);
    }

    internal static unsafe void* operator_delete(CVectorRecordSet* p, uint A_0)
    {
        if (*(byte*)p != 0)
        {
            AfxFreeMemory((void*)(*(int*)((nint)p + 4)));
        }
        // Works like the CDataRecordSet version but releases 32 bytes, matching the fields up to
        // offset 28.
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)p, 0x20u);
        }
        return (void*)p;
    }

    internal static unsafe CAnalogData* AddData(CDataSet* p, sbyte* id, CAnalogData* pAnalogData)
    {
        // The id is copied into the string at offset 224, and the same pointer is appended to the
        // list at offset 20 and returned.
        AssignString((ATL.an*)((nint)pAnalogData + 224), id);
        AddTail((CPtrList*)((nint)p + 20), (void*)pAnalogData);
        return pAnalogData;
    }

    internal static unsafe CVectorRecordSet* AddData(CDataSet* p, CAnalogData* pVoltage, CAnalogData* pCurrent)
    {
        CVectorRecordSet* pImpedance;
        CVectorRecordSet* pImpedance2 = (CVectorRecordSet*)@new(0x20u);
        bool noError = false;
        try
        {
            if (pImpedance2 != null)
            {
                pImpedance = Construct(pImpedance2);
            }
            else
            {
                pImpedance = null;
            }
            noError = true;
        }
        finally
        {
            // The 32-byte block is released only if Construct throws.
            if (!noError)
            {
                delete((void*)pImpedance2, 0x20u);
            }
        }
        // The new set receives the voltage vectors at offset 192 divided by the current ones. The
        // ratio of their floats at offset 232 replaces the 1 that Construct set at offset 24. A
        // zero current value gives an infinite or undefined float rather than an exception.
        DivideVector(p, pImpedance, (CVectorRecordSet*)((nint)pVoltage + 192), (CVectorRecordSet*)((nint)pCurrent + 192));
        *(float*)((nint)pImpedance + 24) = (float)((double)(*(float*)((nint)pVoltage + 232)) / (double)(*(float*)((nint)pCurrent + 232)));
        // Offset 264 is the array at offset 256 plus 8, its size field, so SetAtGrow appends at
        // the end.
        SetAtGrow((CPtrArray*)((nint)p + 256), *(int*)((nint)p + 264), (void*)pImpedance);
        return pImpedance;
    }

    internal static unsafe CTimeTag* AddTagTo(CDataSet* p, CTimeTag *s, double position)
    {
        SetTime(s, (CTimeTag*)((nint)p + 120));
        double offsetMs;
        // Starts from the base time at offset 120. With the flag at offset 226 set, the offset is
        // position divided by the integer at offset 68, so position 500 with 1000 gives 0.5.
        // Otherwise it comes from GetNextPrimaryTimeMillisec.
        if (*(byte*)((nint)p + 226) != 0)
        {
            offsetMs = position / *(int*)((nint)p + 68);
        }
        else
        {
            offsetMs = GetNextPrimaryTimeMillisec(*(int*)((nint)p + 200), position);
        }
        IncrementTime(s, offsetMs);
        return s;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe dg* SetTarget(dg* p, CDotnetData t)
    {
        // The first field of p holds a GCHandle value. Its target is replaced by t while the
        // handle itself stays the same.
        IntPtr handlePointer = new IntPtr(*(int*)p);
        GCHandle target = (GCHandle)handlePointer;
        target.Target = (object)t;
        return p;
    }
}
