/*
 * Device-specific routines check COMTRADE channel counts and set up oscillography timing; signal
 * routines derive RMS, fundamental-magnitude and frequency traces; thin wrappers cover the main
 * frame and phase-diagram windows. Each Accept…ChannelCounts method works only in COMTRADE mode.
 * It applies a device limit, calls cet when the counts differ from the device's stored active
 * counts, and then stores the new counts. The four Compute…OscTiming methods share one body: they
 * set the end time and display flags, and pick plotSamples from the sample interval when it is
 * still zero. The signal routines read raw samples or a per-sample CVector array allocated by
 * SetVectorLength. They fill a CDataRecordSet of totalSamples floats, record its min and max, and
 * call SetAxisLimits.
 */
using System;

internal unsafe partial class Module1 {
  /// <summary>
  /// Returns false whenever bComtradeMode is false. In COMTRADE mode it rejects more than 32 analog
  /// channels. cet runs only when the analog or digital count differs from the stored active
  /// counts, so repeating the same counts just rewrites the stored values.
  /// </summary>
  internal static bool AcceptM6280ChannelCounts(CM6280 *p, CDataSet *pDataSet, int totalCount, int analogCount,
      int digitalCount, bool bComtradeMode) {
    if (bComtradeMode) {
      if (analogCount > 32) return false;
      if (analogCount != p->activeAnalogCount || digitalCount !=
          p->activeDigitalCount) cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->activeDigitalCount = digitalCount;
      return true;
    } else return false;
  }

  internal static bool cui(CM6280A *p, CDataSet *pDataSet) {
    return true;
  }

  /// <summary>
  /// Same steps as AcceptM6280ChannelCounts, with a limit of 39 analog channels.
  /// </summary>
  internal static bool AcceptM6280AChannelCounts(CM6280A *p, CDataSet *pDataSet, int totalCount, int analogCount,
      int digitalCount, bool bComtradeMode) {
    if (bComtradeMode) {
      if (analogCount > 39) return false;
      if (analogCount != p->activeAnalogCount || digitalCount !=
          p->activeDigitalCount) cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->activeDigitalCount = digitalCount;
      return true;
    } else return false;
  }

  /// <summary>
  /// Calls dft with endTime and eventTime, then passes dfo the time span of totalSamples. It sets
  /// the time-out, warning and trigger-time flags unconditionally. plotSamples is computed only
  /// while it is still zero, so an earlier nonzero value is kept.
  /// </summary>
  internal static void ComputeM6280AOscTiming(CM6280AOsc *p, CDataSet *pDataSet) {
    int num;
    dft(&pDataSet->TimeTag.endTime, &pDataSet->TimeTag.eventTime);
    double sampleCount = pDataSet->totalSamples;
    double num2;
    // With bFormat2 the span is totalSamples divided by fileSamplingLine2; otherwise DSFLine2 and
    // the count go through dfd.
    if (pDataSet->DeviceInfo.bFormat2) {
      num2 = sampleCount / pDataSet->DeviceInfo.fileSamplingLine2;
    } else {
      num2 = dfd(pDataSet->DeviceInfo.DSFLine2, sampleCount);
    }
    dfo(&pDataSet->TimeTag.endTime, num2);
    pDataSet->bTimeOut = true;
    pDataSet->bTimeWarning = true;
    pDataSet->bTriggerTimeShow = true;
    if (pDataSet->plotSamples == 0) {
      CDeviceInformation *dataSet = &pDataSet->DeviceInfo;
      double c;
      if (dataSet->bFormat2) {
        c = 1.0 / dataSet->fileSamplingLine2;
      } else {
        c = dfd(dataSet->DSFLine2, 1.0);
      }
      CDeviceInformation *dataSet2 = &pDataSet->DeviceInfo;
      double c2;
      if (dataSet2->bFormat2) {
        c2 = 0.0 / dataSet2->fileSamplingLine2;
      } else {
        c2 = dfd(dataSet2->DSFLine2, 0.0);
      }
      // num3 is the time of sample 1 minus the time of sample 0, which is one sample interval. For
      // example, bFormat2 with fileSamplingLine2 1920 gives 1/1920. A zero or negative interval
      // leaves plotSamples at zero.
      double num3 = c - c2;
      if (num3 > 0) {
        int num4 = pDataSet->numberOfSamplesInCycle;
        // 1/(samples per cycle × interval) is cycles per second, rounded to nearest by adding 0.5
        // before truncation. It is then bucketed: below 12 gives 8, 12–23 gives 16, 24–47 gives
        // 32, 48–95 gives 64, and 96 or more gives 128. Example: 32 samples per cycle at 1/1920 s
        // gives 60, bucket 64, so plotSamples is 2048.
        num = (int)(1.0 / (num4 * num3) + 0.5);
        if (num < 12) {
          num = 8;
        } else if (num < 24) {
          num = 16;
        } else if (num < 48) {
          num = 32;
        } else if (num < 96) {
          num = 64;
        } else {
          num = 128;
        }
        pDataSet->plotSamples = num * num4;
      }
    }
  }

  /// <summary>
  /// Rejects outside COMTRADE mode and below 2 analog channels, with no upper bound. After the
  /// conditional cet it calls cet again regardless of change. It also records the analog count as
  /// numberOfDataSetInFile.
  /// </summary>
  internal static bool AcceptM6280AOscChannelCounts(CM6280AOsc *p, CDataSet *pDataSet, int totalCount, int analogCount,
      int digitalCount, bool bComtradeMode) {
    if (bComtradeMode) {
      if (analogCount < 2) return false;
      if (analogCount != p->activeAnalogCount || digitalCount !=
          p->activeDigitalCount) cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->activeDigitalCount = digitalCount;
      cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->numberOfDataSetInFile = analogCount;
      return true;
    } else return false;
  }

  /// <summary>
  /// Same steps and bucket table as ComputeM6280AOscTiming.
  /// </summary>
  internal static void ComputeM6280OscTiming(CM6280Osc *p, CDataSet *pDataSet) {
    int num;
    dft(&pDataSet->TimeTag.endTime, &pDataSet->TimeTag.eventTime);
    double sampleCount = pDataSet->totalSamples;
    double num2;
    if (pDataSet->DeviceInfo.bFormat2) {
      num2 = sampleCount / pDataSet->DeviceInfo.fileSamplingLine2;
    } else {
      num2 = dfd(pDataSet->DeviceInfo.DSFLine2, sampleCount);
    }
    dfo(&pDataSet->TimeTag.endTime, num2);
    pDataSet->bTimeOut = true;
    pDataSet->bTimeWarning = true;
    pDataSet->bTriggerTimeShow = true;
    if (pDataSet->plotSamples == 0) {
      CDeviceInformation *dataSet = &pDataSet->DeviceInfo;
      double c;
      if (dataSet->bFormat2) {
        c = 1.0 / dataSet->fileSamplingLine2;
      } else {
        c = dfd(dataSet->DSFLine2, 1.0);
      }
      CDeviceInformation *dataSet2 = &pDataSet->DeviceInfo;
      double c2;
      if (dataSet2->bFormat2) {
        c2 = 0.0 / dataSet2->fileSamplingLine2;
      } else {
        c2 = dfd(dataSet2->DSFLine2, 0.0);
      }
      double num3 = c - c2;
      if (num3 > 0) {
        int num4 = pDataSet->numberOfSamplesInCycle;
        num = (int)(1.0 / (num4 * num3) + 0.5);
        if (num < 12) {
          num = 8;
        } else if (num < 24) {
          num = 16;
        } else if (num < 48) {
          num = 32;
        } else if (num < 96) {
          num = 64;
        } else {
          num = 128;
        }
        pDataSet->plotSamples = num * num4;
      }
    }
  }

  /// <summary>
  /// Same steps as AcceptM6280AOscChannelCounts.
  /// </summary>
  internal static bool AcceptM6280OscChannelCounts(CM6280Osc *p, CDataSet *pDataSet, int totalCount, int analogCount,
      int digitalCount, bool bComtradeMode) {
    if (bComtradeMode) {
      if (analogCount < 2) return false;
      if (analogCount != p->activeAnalogCount || digitalCount !=
          p->activeDigitalCount) cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->activeDigitalCount = digitalCount;
      cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->numberOfDataSetInFile = analogCount;
      return true;
    } else return false;
  }

  internal static bool cvk(CM6283 *p, CDataSet *pDataSet) {
    return true;
  }

  /// <summary>
  /// Same steps as AcceptM6280ChannelCounts, with a limit of 55 analog channels.
  /// </summary>
  internal static bool AcceptM6283ChannelCounts(CM6283 *p, CDataSet *pDataSet, int totalCount, int analogCount,
      int digitalCount, bool bComtradeMode) {
    if (bComtradeMode) {
      if (analogCount > 55) return false;
      if (analogCount != p->activeAnalogCount || digitalCount !=
          p->activeDigitalCount) cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->activeDigitalCount = digitalCount;
      return true;
    } else return false;
  }

  internal static bool cvv(CM6283A *p, CDataSet *pDataSet) {
    return true;
  }

  internal static void cvw(CM6283A *p, CIPSPlotDoc *pDoc) {
  }

  /// <summary>
  /// Same steps as AcceptM6280ChannelCounts, with a limit of 60 analog channels.
  /// </summary>
  internal static bool AcceptM6283AChannelCounts(CM6283A *p, CDataSet *pDataSet, int totalCount, int analogCount,
      int digitalCount, bool bComtradeMode) {
    if (bComtradeMode) {
      if (analogCount > 60) return false;
      if (analogCount != p->activeAnalogCount || digitalCount !=
          p->activeDigitalCount) cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->activeDigitalCount = digitalCount;
      return true;
    } else return false;
  }

  /// <summary>
  /// Same steps and bucket table as ComputeM6280AOscTiming.
  /// </summary>
  internal static void ComputeM6283AOscTiming(CM6283AOsc *p, CDataSet *pDataSet) {
    int num;
    dft(&pDataSet->TimeTag.endTime, &pDataSet->TimeTag.eventTime);
    double sampleCount = pDataSet->totalSamples;
    double num2;
    if (pDataSet->DeviceInfo.bFormat2) {
      num2 = sampleCount / pDataSet->DeviceInfo.fileSamplingLine2;
    } else {
      num2 = dfd(pDataSet->DeviceInfo.DSFLine2, sampleCount);
    }
    dfo(&pDataSet->TimeTag.endTime, num2);
    pDataSet->bTimeOut = true;
    pDataSet->bTimeWarning = true;
    pDataSet->bTriggerTimeShow = true;
    if (pDataSet->plotSamples == 0) {
      CDeviceInformation *dataSet = &pDataSet->DeviceInfo;
      double c;
      if (dataSet->bFormat2) {
        c = 1.0 / dataSet->fileSamplingLine2;
      } else {
        c = dfd(dataSet->DSFLine2, 1.0);
      }
      CDeviceInformation *dataSet2 = &pDataSet->DeviceInfo;
      double c2;
      if (dataSet2->bFormat2) {
        c2 = 0.0 / dataSet2->fileSamplingLine2;
      } else {
        c2 = dfd(dataSet2->DSFLine2, 0.0);
      }
      double num3 = c - c2;
      if (num3 > 0) {
        int num4 = pDataSet->numberOfSamplesInCycle;
        num = (int)(1.0 / (num4 * num3) + 0.5);
        if (num < 12) {
          num = 8;
        } else if (num < 24) {
          num = 16;
        } else if (num < 48) {
          num = 32;
        } else if (num < 96) {
          num = 64;
        } else {
          num = 128;
        }
        pDataSet->plotSamples = num * num4;
      }
    }
  }

  /// <summary>
  /// Same steps as AcceptM6280AOscChannelCounts, plus the VNE display flags below.
  /// </summary>
  internal static bool AcceptM6283AOscChannelCounts(CM6283AOsc *p, CDataSet *pDataSet, int totalCount, int analogCount,
      int digitalCount, bool bComtradeMode) {
    if (bComtradeMode) {
      if (analogCount < 2) return false;
      if (analogCount != p->activeAnalogCount || digitalCount !=
          p->activeDigitalCount) cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->activeDigitalCount = digitalCount;
      cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->numberOfDataSetInFile = analogCount;
      // Fewer than 7 analog channels clears both bShowVNE0 and bShowVNE1. With 7 or more, both
      // flags keep their current values.
      if (analogCount < 7) p->bShowVNE0 = p->bShowVNE1 = false;
      return true;
    } else return false;
  }

  /// <summary>
  /// Same steps and bucket table as ComputeM6280AOscTiming.
  /// </summary>
  internal static void ComputeM6283OscTiming(CM6283Osc *p, CDataSet *pDataSet) {
    int num;
    dft(&pDataSet->TimeTag.endTime, &pDataSet->TimeTag.eventTime);
    double sampleCount = pDataSet->totalSamples;
    double num2;
    if (pDataSet->DeviceInfo.bFormat2) {
      num2 = sampleCount / pDataSet->DeviceInfo.fileSamplingLine2;
    } else {
      num2 = dfd(pDataSet->DeviceInfo.DSFLine2, sampleCount);
    }
    dfo(&pDataSet->TimeTag.endTime, num2);
    pDataSet->bTimeOut = true;
    pDataSet->bTimeWarning = true;
    pDataSet->bTriggerTimeShow = true;
    if (pDataSet->plotSamples == 0) {
      CDeviceInformation *dataSet = &pDataSet->DeviceInfo;
      double c;
      if (dataSet->bFormat2) {
        c = 1.0 / dataSet->fileSamplingLine2;
      } else {
        c = dfd(dataSet->DSFLine2, 1.0);
      }
      CDeviceInformation *dataSet2 = &pDataSet->DeviceInfo;
      double c2;
      if (dataSet2->bFormat2) {
        c2 = 0.0 / dataSet2->fileSamplingLine2;
      } else {
        c2 = dfd(dataSet2->DSFLine2, 0.0);
      }
      double num3 = c - c2;
      if (num3 > 0) {
        int num4 = pDataSet->numberOfSamplesInCycle;
        num = (int)(1.0 / (num4 * num3) + 0.5);
        if (num < 12) {
          num = 8;
        } else if (num < 24) {
          num = 16;
        } else if (num < 48) {
          num = 32;
        } else if (num < 96) {
          num = 64;
        } else {
          num = 128;
        }
        pDataSet->plotSamples = num * num4;
      }
    }
  }

  /// <summary>
  /// Same steps as AcceptM6280AOscChannelCounts.
  /// </summary>
  internal static bool AcceptM6283OscChannelCounts(CM6283Osc *p, CDataSet *pDataSet, int totalCount, int analogCount,
      int digitalCount, bool bComtradeMode) {
    if (bComtradeMode) {
      if (analogCount < 2) return false;
      if (analogCount != p->activeAnalogCount || digitalCount !=
          p->activeDigitalCount) cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->activeDigitalCount = digitalCount;
      cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->numberOfDataSetInFile = analogCount;
      return true;
    } else return false;
  }

  /// <summary>
  /// Needs at least 2 analog channels in COMTRADE mode, with no upper bound. Unlike the other Osc
  /// variants, it calls cet only on a change and leaves numberOfDataSetInFile alone.
  /// </summary>
  internal static bool AcceptM7679OscChannelCounts(CM7679Osc *p, CDataSet *pDataSet, int totalCount, int analogCount,
      int digitalCount, bool bComtradeMode) {
    if (bComtradeMode) {
      if (analogCount < 2) return false;
      if (analogCount != p->activeAnalogCount || digitalCount !=
          p->activeDigitalCount) cet(pDataSet, analogCount, digitalCount, 0);
      p->activeAnalogCount = analogCount;
      p->activeDigitalCount = digitalCount;
      return true;
    } else return false;
  }

  internal static uint cxj(CFrameWnd *p) {
    return (uint)p->dwControlStyle;
  }

  internal static void cxk(CWnd *p) {
    dkj(p);
  }

  internal static CRuntimeClass *cxl() {
    return dpg();
  }

  internal static AFX_MSGMAP *GetMessageMap(CMainFrame *p) {
    return GetMainFrameMessageMap();
  }

  internal static void cxr(CMDIFrameWnd *p) {
    dkr((CFrameWnd*)p);
  }

  /// <summary>
  /// Turns any nonzero dpi result into 1 and zero into 0.
  /// </summary>
  internal static int PreCreateMainFrameWindow(CMainFrame *p, tagCREATESTRUCTA *cs) {
    if (dpi((CMDIFrameWnd*)p, cs) != 0) return 1;
    return 0;
  }

  internal static void OnActivateMainFrame(CMainFrame *p, uint nState, CWnd *pWndOther, int bMinimized) {
    dpm((CFrameWnd*)p, nState, pWndOther, bMinimized);
  }

  internal static void cxw(CException *p) {
  }

  internal static void cye(CDataProcess *p, CDataSet *pDataSet) {
  }

  internal static void cyf(CDataProcess *p, CDataSet *pDataSet) {
  }

  internal static bool cyj(CDataProcess *p, CDataSet *pDataSet, sbyte *filename) {
    return false;
  }

  /// <summary>
  /// Switches the data set to history mode, rewinds the file buffer count and position to zero, and
  /// marks the file as read. It sets fixed totals of 120 for scale and 5 for samples and always
  /// returns true.
  /// </summary>
  internal static bool MarkHistoryDataRead(CDataProcess *p, CDataSet *pDataSet) {
    pDataSet->bHistoryMode = true;
    pDataSet->fileBufferSamples = 0;
    pDataSet->currentFileBufferPos = 0;
    pDataSet->bFileHaveBeenRead = true;
    pDataSet->fileTotalScale = 120;
    pDataSet->fileTotalSamples = 5;
    return true;
  }

  /// <summary>
  /// Splits pLine in place: each comma becomes a terminator and each pList entry points into pLine,
  /// so the fields live only as long as that buffer. Returns the field count. "a,b,,c" gives "a",
  /// "b", "" and "c" and returns 4; a trailing comma adds one empty field.
  /// </summary>
  internal static int SplitLineAtCommas(sbyte **pList, sbyte *pLine, int maxLength) {
    pList[0] = pLine;
    int num = 1;
    sbyte *pline = pLine;
    // An empty line still yields one empty field and returns 1.
    if (*pLine != 0) {
      do {
        if (*pline == ',') {
          *pline = 0;
          pList[num] = pline + 1;
          num++;
          // Splitting stops when the count reaches maxLength, and the last field keeps any later
          // commas. With maxLength 2, "a,b,c" returns 2 with fields "a" and "b,c". Entries up to
          // index maxLength−1 are written, so pList needs that many slots.
          if (num >= maxLength) break;
        }
        pline++;
      } while (*pline != 0);
    }
    return num;
  }

  internal static CAnalogData *cyq(CDataProcess *p, CDataSet *pDataSet) {
    return null;
  }

  internal static CAnalogData *cyt(CDataProcess *p, CDataSet *pDataSet) {
    return null;
  }

  internal static CAnalogData *cyt(CDataProcess *p, CDataSet *pDataSet, sbyte Phase) {
    return null;
  }

  internal static bool cyy(CDataProcess *p, CDataSet *pDataSet) {
    return false;
  }

  internal static bool cyz(CDataProcess *p, CListBox *pListPickup, CListBox *pListTimeout) {
    return false;
  }

  internal static void cza(CDataProcess *p, CDialogInformation *pDialogList, CDataSet *pDataSet) {
  }

  internal static void czb(CDataProcess *p, CIPSPlotDoc *pDoc) {
  }

  /// <summary>
  /// Accepts only when totalCount equals analogCount plus digitalCount, whatever bComtradeMode is.
  /// For example, 10 with 8 analog and 2 digital is accepted.
  /// </summary>
  internal static bool AcceptChannelCounts(CDataProcess *p, CDataSet *pDataSet, int totalCount, int analogCount,
      int digitalCount, bool bComtradeMode) {
    return totalCount == analogCount + digitalCount;
  }

  internal static ATL.CString *czd(CDataProcess *p, CDataSet *pDataSet, ATL.CString *name) {
    return name;
  }

  internal static sbyte *cze(CDataProcess *p, CDataSet *pDataSet, ATL.CString *aliasName) {
    return dja((ATL.CSimpleString*)aliasName);
  }

  internal static int GetEventInformationType(CDataProcess *p) {
    return p->eventInformationType;
  }

  internal static void DoPhaseDiagramDataExchange(CPhaseDiagram *p, CDataExchange *pDX) {
    // Binds the dialog control with the ID shown to the m_Picture member through MFC data
    // exchange.
    DDX_Control(pDX, 0x3fc, (CWnd*)&p->m_Picture);
  }

  internal static AFX_MSGMAP *GetMessageMap(CPhaseDiagram *p) {
    return GetPhaseDiagramMessageMap();
  }

  internal static int czu(CPhaseDiagram *p, tagCREATESTRUCTA *cs) {
    return dpt((CWnd*)p, cs);
  }

  /// <summary>
  /// On activation pActiveGraphSet is dereferenced, so it must be non-null whenever bActive is
  /// nonzero.
  /// </summary>
  internal static void OnActivatePhaseDiagram(CPhaseDiagram *p, int bActive, CView *pActivateView,
      CGraphSet *pActiveGraphSet) {
    if (bActive != 0) {
      p->bActivateBySetFocus = true;
      if (pActiveGraphSet->bGraphSetActivate) {
        // The graph set is rebound and the diagram redrawn only when it differs from
        // pOldActiveGraphSet; the same set just gets dki with 1.
        if (p->pOldActiveGraphSet == pActiveGraphSet) {
          dki((CWnd*)p, 1);
        } else {
          BindPhaseDiagramGraphSet(p, pActiveGraphSet);
          RedrawPhaseDiagram(p);
        }
      } else dki((CWnd*)p, 0);
    } else {
      // A deactivation right after an activation skips dki with 0 and clears the flag, so only the
      // next deactivation passes 0.
      if (!p->bActivateBySetFocus) dki((CWnd*)p, 0);
      p->bActivateBySetFocus = false;
    }
  }

  /// <summary>
  /// Returns the length sqrt(re² + im²) as a float; (3,4) gives 5.
  /// </summary>
  internal static float GetVectorMagnitude(CVector *p) {
    double num;
    double num2 = p->ImaginaryPart;
    num = p->RealPart;
    return (float)Math.Sqrt(num * num + num2 * num2);
  }

  /// <summary>
  /// Converts atan2(im, re) to degrees in the range −180 to 180 using a float-precision pi; (0,1)
  /// gives 90 and (−1,0) gives 180.
  /// </summary>
  internal static float GetVectorAngleDegrees(CVector *p) {
    return (float)((float)Math.Atan2(p->ImaginaryPart, p->RealPart)
        * 180.0 / 3.1415927410125732);
  }

  /// <summary>
  /// Requests length × 8 bytes from djx and zeroes each vector when the pointer is non-null. The
  /// result is stored in pVectorSet and bData is set in either case.
  /// </summary>
  internal static void SetVectorLength(CVectorRecordSet *p, int length) {
    uint num3;
    // 536870911 × 8 still fits in a uint. Any larger length, including a negative length cast to
    // uint, requests uint.MaxValue instead of wrapping.
    if ((uint)length <= 536870911) {
      num3 = (uint)(length << 3);
    } else {
      num3 = uint.MaxValue;
    }
    CVector *ptr = (CVector *)djx(num3);
    if (ptr != null) {
      for (uint i = 0; i < (uint)length; i++) {
        ptr[i].RealPart = 0f;
        ptr[i].ImaginaryPart = 0f;
      }
    }
    p->pVectorSet = ptr;
    p->bData = true;
  }

  /// <summary>
  /// Does nothing when bCalculated is already set. pVectorSet must hold totalSamples vectors. bxq
  /// is called with totalSamples before pData is read.
  /// </summary>
  internal static void ComputeFrequency(CDataSet *pDataSet, CDataRecordSet *pFrequencyBuffer,
      CVectorRecordSet *pVectorSet) {
    if (!((CDataRecordSet*)pFrequencyBuffer)->bCalculated) {
      bxq(pFrequencyBuffer, pDataSet->totalSamples);
      int num = pDataSet->numberOfSamplesInCycle;
      // The comparison lag num2 is plotSamples divided by numberOfSamplesInCycle, truncated.
      int num2 = pDataSet->plotSamples / num;
      float *ptr = (float *)pFrequencyBuffer->pData;
      float num3 = 0f;
      // The first lag entries have no earlier vector to compare with, so they stay zero.
      for (int i = 0; i < num2 && i < pDataSet->totalSamples; i++) {
        ptr[i] = 0f;
      }
      CVector *pVectorSet2 = pVectorSet->pVectorSet;
      int num4 = num2;
      if (num2 >= 0 && num2 < pDataSet->totalSamples) {
        do {
          CVector *ptr2 = &pVectorSet2[num4 - num2];
          CVector *ptr3 = &pVectorSet2[num4];
          // Compares the current vector with the one lag samples earlier, taking their difference
          // (earlier minus current) and their sum. num11 and num12 are the L1 lengths of that
          // difference and sum.
          float num5 = (float)((double)ptr2->RealPart - ptr3->RealPart);
          float num6 = (float)((double)ptr3->RealPart + ptr2->RealPart);
          float num7 = ptr2->ImaginaryPart;
          float num8 = ptr3->ImaginaryPart;
          float num9 = (float)(num7 - (double)num8);
          float num10 = (float)(num7 + (double)num8);
          float num11 = (float)(Math.Abs((double)num9) + Math.Abs((double)num5));
          float num12 = (float)(Math.Abs((double)num10) + Math.Abs((double)num6));
          float num13;
          // When the sum's L1 length is below 8, the pair is too small to compare and the output
          // is zero.
          if (num12 < 8f) {
            num13 = 0f;
            ptr[num4] = 0f;
          } else if (num10 * (double)num5 >= num9 * (double)num6) {
            num13 = ptr[num4] = (float)((1.0 -
                (float)(Math.Atan((double)num11 / num12) / 3.1415927410125732))
                * num);
          } else {
            num13 = ptr[num4] = (float)(((float)(Math.Atan((double)num11 / num12) /
                3.1415927410125732) + 1.0) * num);
          }
          if (num13 > num3) num3 = num13;
          num4++;
        } while (num4 < pDataSet->totalSamples);
      }
      // The axis always starts at 0 and goes up to the largest output, or 0 if none exceeded it.
      pFrequencyBuffer->minValue = 0f;
      pFrequencyBuffer->maxValue = num3;
      SetAxisLimits(pFrequencyBuffer);
    }
  }

  /// <summary>
  /// Does nothing when bCalculated is already set. It computes a sliding RMS over a window of
  /// plotSamples / numberOfSamplesInCycle samples, from a running sum of squares.
  /// </summary>
  internal static void ComputeRms(CDataSet *pDataSet, CDataRecordSet *pRMS, CDataRecordSet *pData) {
    if (!((CDataRecordSet*)pRMS)->bCalculated) {
      bxq(pRMS, pDataSet->totalSamples);
      int num = pDataSet->plotSamples / pDataSet->numberOfSamplesInCycle;
      float num2 = 0f;
      float num3 = 0f;
      float num4;
      float num6;
      float *ptr = (float *)pRMS->pData;
      float *ptr2 = (float *)pData->pData;
      // The first window always divides by the full window length, so values rise while it fills.
      // With window 4 and constant samples 2, ptr[0] is 1 and ptr[3] is 2.
      if (num > 0) {
        float num7 = (float)num;
        for (int i = 0; i < num && i < pDataSet->totalSamples; i++) {
          double num8 = ptr2[i];
          num2 = (float)(num8 * num8 + num2);
          num6 = (float)Math.Sqrt(num2 / (double)num7);
          ptr[i] = num6;
          if (num6 > num3) num3 = num6;
        }
      }
      int num9 = num;
      if (num > 0 && num < pDataSet->totalSamples) {
        float num7 = num;
        do {
          double num11 = ptr2[num9];
          double num10 = ptr2[num9 - num];
          // Each step adds the newest square and subtracts the square that leaves the window,
          // keeping the cost per sample constant.
          num2 = (float)(num11 * num11 + num2 - num10 * num10);
          // Float rounding in the add-subtract update can push the running sum to or below zero,
          // so it is clamped to zero before the square root.
          if (num2 <= 0f) {
            num4 = 0f;
          } else {
            num4 = num2;
          }
          num2 = num4;
          num6 = (float)Math.Sqrt(num4 / (double)num7);
          ptr[num9] = num6;
          if (num6 > num3) num3 = num6;
          num9++;
        } while (num9 < pDataSet->totalSamples);
      }
      pRMS->maxValue = num3;
      pRMS->minValue = 0f;
      SetAxisLimits(pRMS);
    }
  }

  /// <summary>
  /// Stores the magnitude of each vector and tracks the min and max starting from element 0.
  /// Element 0 is read before the loop, so totalSamples must be at least 1. Does nothing when
  /// bCalculated is already set.
  /// </summary>
  internal static void ComputeFundamentalMagnitude(CDataSet *pDataSet, CDataRecordSet *pFundamental,
      CVectorRecordSet *pVectorSet) {
    if (!((CDataRecordSet*)pFundamental)->bCalculated) {
      bxq(pFundamental, pDataSet->totalSamples);
      float num2;
      float num3;
      float num4;
      int j;
      float num5;
      float *ptr = (float *)pFundamental->pData;
      CVector *pVectorSet2 = pVectorSet->pVectorSet;
      float num = GetVectorMagnitude(pVectorSet2);
      num3 = num;
      ptr[0] = num;
      for (j = 1; j < pDataSet->totalSamples; j++) {
        num2 = GetVectorMagnitude(&pVectorSet2[j]);
        ptr[j] = num2;
        if (num2 > num) {
          num5 = num2;
        } else {
          num5 = num;
        }
        num = num5;
        if (num2 < num3) {
          num4 = num2;
        } else {
          num4 = num3;
        }
        num3 = num4;
      }
      pFundamental->maxValue = num;
      pFundamental->minValue = num3;
      SetAxisLimits(pFundamental);
    }
  }
}
