/*
 * Rewrites a status-bit definition file so that bits the configured device cannot use are either
 * renamed to NOTUSED or dropped. The method first builds two things from the model flags, the
 * release number, the SEF and factory switches and the current data set's device settings: an
 * exact-name set of bits to rename and a list of line prefixes to drop. It then streams the input
 * file line by line into a temporary file under the application root. Last, it deletes the output
 * file and moves the temporary file into its place. Any exception along the way is caught and
 * reported as a debug message.
 */
namespace Utility
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Linq;
    using DeviceDataSet;

    /// <summary>
    /// Summary description for CDisableStatusBits.
    /// </summary>
    public class CDisableStatusBits
    {

        /// <summary>
        /// Each non-comment line is split on spaces and tabs, and its first token is taken as the
        /// bit name. When outFileName is empty, the result replaces the input file itself.
        /// </summary>
        public static void DisableStatusBits(string rootAppFolder, string filename, bool isM7651A, bool recloser, bool extendedIO, LogicType logicType, string outFileName = "")
        {
            char[] delimiter = new char[] { ' ', '\t' };

            // The temporary name is fixed, so two calls sharing rootAppFolder must not run at the
            // same time.
            string tempFile = rootAppFolder + "\\statusbits_tmp.txt";

            HashSet<string> status;
            // Prefixes of lines to drop. The array starts empty, and each addition builds a new
            // array by concatenation.
            string[] optionalFncStatusBits = new string[] { };
            // Set only in the 4-channel or old-VT branch below, and read by the P2 check in the
            // loop.
            bool disableBit20 = false;
            outFileName = string.IsNullOrEmpty(outFileName) ? filename : outFileName;

            try
            {
                //1. Make a hashset of status bits to disable.
                if (isM7651A && !recloser)
                {
                    // M7651A without recloser gets the largest rename set. Set lookups are exact
                    // and case-sensitive, so an entry such as FHCL_ matches only a token that is
                    // exactly FHCL_ and works as no prefix.
                    status = new HashSet<string>()
                    {
                        "RECDISABLE","F79_LOCKOUT_A", "F79_LOCKOUT_B","F79_LOCKOUT_C","FCL_P","FCL_T","FCL_CHG_P","FCL_CHG_T","F79_A_P","F79_B_P","F79_C_P","F79_A_T","F79_B_T","F79_C_T",
                        "F79_A_CHG_P","F79_B_CHG_P","F79_C_CHG_P","F79_A_CHG_T","F79_B_CHG_T","F79_C_CHG_T","MANUAL_BRK1",
                        "RESETFROMLOCK","CLOSE_TIMINGA","CLOSE_TIMINGB","CLOSE_TIMINGC","RECL_BLK_A","RECL_BLK_B","RECL_BLK_C",
                        "SLOW_CURVE_PH","FAST_CURVE_PH","SLOW_CURVE_GND","FAST_CURVE_GND","RECLOSESTATE_0","RECLOSESTATE_1",
                        "RECLOSESTATE_2","RECLOSESTATE_3","RECLOSESTATE_4","RECLOSESTATE_5","RECLOSESTATE_6","RECLOSESTATE_7",
                        "RECLOSESTATE_8","RECLOSESTATE_9","RECLOSESTATE_10","RECLOSESTATE_11","RECLOSESTATE_A0","RECLOSESTATE_A1",
                        "RECLOSESTATE_A2","RECLOSESTATE_A3","RECLOSESTATE_A4","RECLOSESTATE_A5","RECLOSESTATE_A6","RECLOSESTATE_A7",
                        "RECLOSESTATE_A8","RECLOSESTATE_A9","RECLOSESTATE_A10","RECLOSESTATE_A11","RECLOSESTATE_B0","RECLOSESTATE_B1",
                        "RECLOSESTATE_B2","RECLOSESTATE_B3","RECLOSESTATE_B4","RECLOSESTATE_B5","RECLOSESTATE_B6","RECLOSESTATE_B7",
                        "RECLOSESTATE_B8","RECLOSESTATE_B9","RECLOSESTATE_B10","RECLOSESTATE_B11","RECLOSESTATE_C0","RECLOSESTATE_C1",
                        "RECLOSESTATE_C2","RECLOSESTATE_C3","RECLOSESTATE_C4","RECLOSESTATE_C5","RECLOSESTATE_C6","RECLOSESTATE_C7",
                        "RECLOSESTATE_C8","RECLOSESTATE_C9","RECLOSESTATE_C10","RECLOSESTATE_C11","CLOSEBLOCK_B_P","CLOSEBLOCK_C_P",
                        "CLOSEBLOCK_B_T","CLOSEBLOCK_C_T","CLOSEBLOCK_B_CHG_P","CLOSEBLOCK_C_CHG_P","CLOSEBLOCK_B_CHG_T","CLOSEBLOCK_C_CHG_T",
                        "CLOSE_BLK_OVERRIDE_B", "CLOSE_BLK_OVERRIDE_C", "FHCL_"
                    };

                    // CLOSE_BLK_OVERRIDE_A joins the set only from release 30 on; below that the
                    // bit stays.
                    if (ContextStaticVaris.Release_NumberAsInt >= 30)
                        status.UnionWith(new HashSet<string>() { "CLOSE_BLK_OVERRIDE_A" });

                    // When the ARCFLASH function is not in use, OUT13 to OUT16 are renamed as
                    // well.
                    if (!CDataSet.DataSet.Device.isFunctionUsed("ARCFLASH"))
                        status.UnionWith(new HashSet<string>() { "OUT13", "OUT14", "OUT15", "OUT16" });
                }
                else if (isM7651A)
                {
                    // Compared with the branch above, this set leaves out RECDISABLE,
                    // RESETFROMLOCK, the FCL_ and RECL_BLK_ bits, the curve bits, RECLOSESTATE_0
                    // to RECLOSESTATE_11 and FHCL_. Those lines therefore stay as they are.
                    status = new HashSet<string>()
                    {
                        "F79_LOCKOUT_A", "F79_LOCKOUT_B","F79_LOCKOUT_C","MANUAL_BRK1",
                        "CLOSE_TIMINGA","CLOSE_TIMINGB","CLOSE_TIMINGC","F79_A_P","F79_B_P","F79_C_P","F79_A_T","F79_B_T","F79_C_T",
                        "F79_A_CHG_P","F79_B_CHG_P","F79_C_CHG_P","F79_A_CHG_T","F79_B_CHG_T","F79_C_CHG_T","RECLOSESTATE_A0","RECLOSESTATE_A1",
                        "RECLOSESTATE_A2","RECLOSESTATE_A3","RECLOSESTATE_A4","RECLOSESTATE_A5","RECLOSESTATE_A6","RECLOSESTATE_A7",
                        "RECLOSESTATE_A8","RECLOSESTATE_A9","RECLOSESTATE_A10","RECLOSESTATE_A11","RECLOSESTATE_B0","RECLOSESTATE_B1",
                        "RECLOSESTATE_B2","RECLOSESTATE_B3","RECLOSESTATE_B4","RECLOSESTATE_B5","RECLOSESTATE_B6","RECLOSESTATE_B7",
                        "RECLOSESTATE_B8","RECLOSESTATE_B9","RECLOSESTATE_B10","RECLOSESTATE_B11","RECLOSESTATE_C0","RECLOSESTATE_C1",
                        "RECLOSESTATE_C2","RECLOSESTATE_C3","RECLOSESTATE_C4","RECLOSESTATE_C5","RECLOSESTATE_C6","RECLOSESTATE_C7",
                        "RECLOSESTATE_C8","RECLOSESTATE_C9","RECLOSESTATE_C10","RECLOSESTATE_C11","CLOSEBLOCK_B_P","CLOSEBLOCK_C_P",
                        "CLOSEBLOCK_B_T","CLOSEBLOCK_C_T","CLOSEBLOCK_B_CHG_P","CLOSEBLOCK_C_CHG_P","CLOSEBLOCK_B_CHG_T","CLOSEBLOCK_C_CHG_T",
                        "CLOSE_BLK_OVERRIDE_B", "CLOSE_BLK_OVERRIDE_C"
                    };

                    if (ContextStaticVaris.Release_NumberAsInt >= 30)
                        status.UnionWith(new HashSet<string>() { "CLOSE_BLK_OVERRIDE_A" });

                    if (!CDataSet.DataSet.Device.isFunctionUsed("ARCFLASH"))
                        status.UnionWith(new HashSet<string>() { "OUT13", "OUT14", "OUT15", "OUT16" });
                }
                else
                {
                    // Any other model starts with just the selection placeholders and the F79
                    // phase bits.
                    status = new HashSet<string>()
                    {
                        "SELECTNONE", "SELECT_NONE", "F79_A_P","F79_B_P","F79_C_P","F79_A_T","F79_B_T","F79_C_T",
                        "F79_A_CHG_P","F79_B_CHG_P","F79_C_CHG_P","F79_A_CHG_T","F79_B_CHG_T","F79_C_CHG_T"
                    };

                    // Three-phase breakers add the phase B and C close-block bits and overrides,
                    // and the close-block enables for all three phases.
                    if (CDataSet.DataSet.Device.BreakerOperationType == OpType.ThreePhase)
                    {
                        status.UnionWith(new HashSet<string>()
                        {
                            "CLOSEBLOCK_B_P","CLOSEBLOCK_C_P","CLOSEBLOCK_B_T","CLOSEBLOCK_C_T","CLOSEBLOCK_B_CHG_P","CLOSEBLOCK_C_CHG_P",
                            "CLOSEBLOCK_B_CHG_T","CLOSEBLOCK_C_CHG_T","CLOSE_BLK_OVERRIDE_B", "CLOSE_BLK_OVERRIDE_C", 
                            "CLOSEBLOCKEN_A", "CLOSEBLOCKEN_B", "CLOSEBLOCKEN_C"
                        });
                        // In this branch the phase-A override joins from release 27, not from 30
                        // as in the M7651A branches.
                        if (ContextStaticVaris.Release_NumberAsInt >= 27)
                            status.UnionWith(new HashSet<string>() { "CLOSE_BLK_OVERRIDE_A" });
                    }

                    // These SGI bits are renamed unless the release is at least 37 and SEF is
                    // enabled; either condition failing adds them.
                    if (ContextStaticVaris.Release_NumberAsInt < 37 || !ContextStaticVaris.enableSEF)
                    {
                        var auxSbList = new HashSet<string>()
                        {
                            "SGI_Pickup_IG_Fund_Thresh", "SGI_Timeout_IG_Fund_Thresh", "SGI_IPSLogic_Reset", "SGI_IPSLogic_Initiate","SGI_IG_Frozen_Trigger","SGI_Initiated",
                            "SGI_Reset_Timer_Start","SGI_Reset_Timer_Expired","SGI_Initiate_Pickup","SGI_Initiate_Timeout","SGI_Reset","SGI_Enabled","SGI_Blocked","SGI_Pickup_Delta_IG_Fund",
                            "SGI_Timeout_Delta_IG_Fund","SGI_Pickup_IG_Harm","SGI_Timeout_IG_Harm","SGI_Pickup_Delta_IG_%_3rd_Harm","SGI_Reset_Frozen_Timer_Start", "SGI_Reset_Frozen_Timer_Expired",
                            "SGI_AND_Gate_Enabled", "SGI_Latch_Reset_Timer_Start","SGI_Latch_Reset_Timer_Expired"
                        };

                        status.UnionWith(auxSbList);
                    }

                    // The same rule applies to the second SGI list, keyed on factoryEnabled
                    // instead of enableSEF.
                    if (ContextStaticVaris.Release_NumberAsInt < 37 || !ContextStaticVaris.factoryEnabled)
                    {
                        var factoryList = new HashSet<string>()
                        {
                            "SGI_Pickup_IA_Harm_1","SGI_Pickup_IB_Harm_1","SGI_Pickup_IC_Harm_1","SGI_Pickup_IA_Harm_2","SGI_Pickup_IB_Harm_2","SGI_Pickup_IC_Harm_2","SGI_Pickup_IA_Harm_3",
                            "SGI_Pickup_IB_Harm_3","SGI_Pickup_IC_Harm_3","SGI_Pickup_VA_Harm_1","SGI_Pickup_VB_Harm_1","SGI_Pickup_VC_Harm_1","SGI_Pickup_VA_Harm_2","SGI_Pickup_VB_Harm_2",
                            "SGI_Pickup_VC_Harm_2","SGI_Pickup_VA_Harm_3","SGI_Pickup_VB_Harm_3","SGI_Pickup_VC_Harm_3","SGI_Pickup_Vy_N_Harm","SGI_Pickup_Delta_Vy_N_Harm","SGI_Pickup_IG_Dir",
                            "SGI_Pickup_Delta_IG_Harm_Dir","SGI_Timeout_IA_Harm_1","SGI_Timeout_IB_Harm_1","SGI_Timeout_IC_Harm_1","SGI_Timeout_IA_Harm_2","SGI_Timeout_IB_Harm_2","SGI_Timeout_IC_Harm_2",
                            "SGI_Timeout_IA_Harm_3","SGI_Timeout_IB_Harm_3","SGI_Timeout_IC_Harm_3","SGI_Timeout_VyA_Harm_1","SGI_Timeout_VyB_Harm_1","SGI_Timeout_VyC_Harm_1","SGI_Timeout_VyA_Harm_2",
                            "SGI_Timeout_VyB_Harm_2","SGI_Timeout_VyC_Harm_2","SGI_Timeout_VyA_Harm_3","SGI_Timeout_VyB_Harm_3","SGI_Timeout_Vyc_Harm_3","SGI_Timeout_VN_Harm","SGI_Timeout_VN_Delta_Harm",
                            "SGI_Timeout_IG_Dir","SGI_Timeout_Delta_IG_Harm_Dir"
                        };

                        status.UnionWith(factoryList);
                    }
                }


                // Without extended IO, inputs and outputs 5 to 12 and their _CHG bits are renamed;
                // this applies after every model branch.
                if (!extendedIO)
                {
                    status.UnionWith(new HashSet<string>()
                                          {
                                              "OUT12_CHG","OUT11_CHG","OUT10_CHG","OUT9_CHG","OUT8_CHG","OUT7_CHG","OUT6_CHG","OUT5_CHG",
                                              "IN12_CHG","IN11_CHG","IN10_CHG","IN9_CHG","IN8_CHG","IN7_CHG","IN6_CHG","IN5_CHG",
                                              "OUT12","OUT11","OUT10","OUT9","OUT8","OUT7","OUT6","OUT5",
                                              "IN12","IN11","IN10","IN9","IN8","IN7","IN6","IN5"
                                          });
                }

                // Prefixes are collected only when the breaker is not unbalanced-phase, so for
                // unbalanced-phase devices no line is dropped by prefix.
                if (CDataSet.DataSet.Device.BreakerOperationType != OpType.UnbalancedPhase)
                {
                    // Each unused function adds its registered prefixes if it has an entry, else
                    // the default F<name>_; a function named ABC would add FABC_.
                    foreach (var item in CDataSet.DataSet.Device.getCompleteFunctionsList())
                    {
                        if (!CDataSet.DataSet.Device.isFunctionUsed(item.Name))
                        {
                            if (CDataSet.DataSet.Device.OptionalFunctionsSBPrefixes.ContainsKey(item.Name))
                                optionalFncStatusBits = optionalFncStatusBits.Concat(CDataSet.DataSet.Device.OptionalFunctionsSBPrefixes[item.Name]).ToArray();
                            else
                                optionalFncStatusBits = optionalFncStatusBits.Concat(new[] { string.Format("F{0}_", item.Name) }).ToArray();
                        }
                    }

                    // This second pass over the registered prefixes also covers keys that are
                    // absent from the complete function list. A key found in both passes is added
                    // twice, which only repeats a check, since matching stops at the first hit.
                    foreach (var item in CDataSet.DataSet.Device.OptionalFunctionsSBPrefixes.Keys)
                    {
                        if (!CDataSet.DataSet.Device.isFunctionUsed(item))
                            optionalFncStatusBits = optionalFncStatusBits.Concat(CDataSet.DataSet.Device.OptionalFunctionsSBPrefixes[item]).ToArray();
                    }
                    // In sectionalizer mode each line of statusbits_S.txt becomes a drop prefix. A
                    // missing file adds nothing, and blank lines are skipped at the match step.
                    if (CDataSet.DataSet.Device.OperationMode == OpMode.Sectionalizer)
                    {
                        var sec_status_filepath = rootAppFolder + "\\statusbits_S.txt";
                        if (File.Exists(sec_status_filepath))
                        {
                            var sec_statusbits = File.ReadAllLines(sec_status_filepath);
                            optionalFncStatusBits = optionalFncStatusBits.Concat(sec_statusbits).ToArray();
                        }
                    }
                }
                // Devices with 4 channels or old VTs drop the source orientation bits; unbalanced-phase ones also drop the P2 bits.
                if (CDataSet.DataSet.Device.LEA_Is4Channels || CDataSet.DataSet.Device.LEA_IsOldVT)
                {
                    status.UnionWith(new HashSet<string>()
                            {
                                "SRC_ORIENT_VY", "SRC_ORIENT_VZ"
                            });
                    disableBit20 = CDataSet.DataSet.Device.BreakerOperationType == OpType.UnbalancedPhase;
                }

                //2. Create a temp file to look at all statusbits and remove the hash set statusbits 
                if (File.Exists(tempFile)) //if tempfile exists, remove and start over
                {
                    File.Delete(tempFile);
                }

                // The nested using blocks close the reader and the writer, so neither file is
                // still open when it is deleted or moved below.
                using (var fileStr = File.OpenRead(filename))
                {
                    using (StreamReader readFile = new StreamReader(fileStr))
                    {
                        using (StreamWriter writeFile = File.AppendText(tempFile))
                        {
                            string line;
                            while ((line = readFile.ReadLine()) != null)
                            {
                                bool remove = false;

                                // Only lines that begin exactly with # or // count as comments; a
                                // line with leading whitespace goes through the checks below.
                                if (line.StartsWith("#") || line.StartsWith("//")) //if line is comment, keep it
                                {
                                    remove = false;
                                }
                                else
                                {
                                    // Leading or repeated delimiters give empty tokens. A line
                                    // with leading whitespace therefore has an empty first token
                                    // and matches neither the set nor the _CHG, _DRP or P2 checks.
                                    string[] parsedTxt = line.Split(delimiter);

                                    //Remove all statusbits defined in the hashset
                                    if (status.Contains(parsedTxt[0]))
                                    {
                                        // A renamed line is kept and skips the drop checks.
                                        // Replace rewrites every occurrence of the name's text in
                                        // the line, so the same text in a later field changes too.
                                        line = line.Replace(parsedTxt[0], "NOTUSED");
                                    }
                                    else
                                    {
                                        //LED doesn't support CHG and DRP bits, so remove them.
                                        if (logicType == LogicType.LED)
                                        {
                                            // Matches names ending in _CHG or _DRP, or containing
                                            // either one followed by another underscore, such as
                                            // IN5_CHG or FABC_CHG_P.
                                            if (parsedTxt[0].EndsWith("_CHG") || parsedTxt[0].Contains("_CHG_") || parsedTxt[0].EndsWith("_DRP") || parsedTxt[0].Contains("_DRP_"))
                                            {
                                                remove = true;
                                            }
                                        }

                                        //Remove P2 bits.
                                        if (!remove && disableBit20)
                                        {
                                            // Matches _P2 at the end of the name or _P2_ inside
                                            // it.
                                            if (parsedTxt[0].Contains("_P2_") || parsedTxt[0].EndsWith("_P2"))
                                            {
                                                remove = true;
                                            }
                                        }

                                        //Remove all status bits related to features that are not used
                                        if (!remove && optionalFncStatusBits.Length > 0)
                                        {
                                            // Unlike the set lookup, this tests the start of the
                                            // whole line and ignores case, so the prefix FABC_
                                            // drops both FABC_X and fabc_x lines.
                                            foreach (string s in optionalFncStatusBits)
                                            {
                                                if (!string.IsNullOrEmpty(s))
                                                {
                                                    if (line.StartsWith(s, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        remove = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // Dropped lines are left out of the temporary file entirely rather
                                // than renamed.
                                if (!remove)
                                {
                                    writeFile.WriteLine(line);
                                }
                            }
                        }
                    }
                }

                // The destination is deleted first because File.Move does not overwrite an
                // existing file. File.Delete does nothing when the file is absent.
                File.Delete(outFileName);
                //Write new files by deleting the old file and writing to a new file
                File.Move(tempFile, outFileName);
            }
            catch
            {
                // Failure is reported only through this message, and the method returns normally.
                // A temporary file written before the failure is left in place.
                CMessages.ShowDebugErrorMessage("Status bit file update error!");
            }
        }
    }
}
