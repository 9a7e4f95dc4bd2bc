/*
 * Loads a text table of named status bits into a keyed collection, filtering out comment lines,
 * placeholder names and names on a per-logic-type skip list. The logic type is fixed at
 * construction and selects which skip list LoadStatusBits checks. The loaded collection can then
 * be queried with contains, extended with Add or taken whole from getStatusBitsList. Repeated
 * loads add to the same collection.
 */
using System;
using System.IO;
using System.Linq;

namespace IPSLogicCmn
{
    public class Statusbits
    {
        public string nameSB; 
        public ushort bitNum;

        public Statusbits(string name, ushort num)
        {
            nameSB = name; 
            bitNum = num;
        }
    }

    public class CStatusBits
	{
        private static string[] skipStatusbitsForIPSlogic = new string[] 
        {
            ""
        };
        private static string[] skipStatusbitsForLED = new string[]
        {
            ""
        };

        IPSLogic.LogicType m_logicType;
        private CCollection<Statusbits> m_SBList = new CCollection<Statusbits>();
        public CStatusBits(IPSLogic.LogicType logicType)
        {
            m_logicType = logicType;
        }

        public CCollection<Statusbits> getStatusBitsList()
        {
            return m_SBList;
        }


        /// <summary>
        /// Every failure inside the try is rethrown as the single IOException from the catch,
        /// including the missing-file IOException and a bit number that cannot be parsed as ushort.
        /// </summary>
        public void LoadStatusBits(string sbFileName)
        {
            try
            {
                if (File.Exists(sbFileName))
                {
                    StreamReader file = new StreamReader(sbFileName);
                    string line;
                    char[] delimiterChars = { ' ', '\t' };
                    while (!file.EndOfStream)
                    {
                        line = file.ReadLine();
                        if (!line.StartsWith("#"))
                        {
                            // Runs of spaces or tabs leave empty tokens. For example, "RUN\t\t7"
                            // splits into "RUN", "", "7", so the loop below takes the first
                            // non-empty token after the name as the bit number, which is 7 here.
                            string[] words = line.Split(delimiterChars);

                            if (m_logicType == IPSLogic.LogicType.IPS && skipStatusbitsForIPSlogic.Any(dis=>words[0].Equals(dis)))
                                Console.WriteLine("                             skip bit  " + words[0]);
                            else if(m_logicType == IPSLogic.LogicType.LED && skipStatusbitsForLED.Any(dis => words[0].Equals(dis)))
                                Console.WriteLine("                             skip bit  " + words[0]);
                            else if (words[0] != "" &&
                                !words[0].Contains("NAME") &&
                                !words[0].Contains("NOTUSED") &&
                                !words[0].StartsWith("_"))
                            {
                                for (int i = 1; i < words.Length; i++)
                                {
                                    if (!string.IsNullOrEmpty(words[i]))
                                    {
                                        // A name seen again replaces the earlier entry's bit
                                        // number.
                                        m_SBList.Add(words[0], new Statusbits(words[0], Convert.ToUInt16(words[i])));
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    file.Close();
                }
                else
                    throw new IOException("Could not locate 'statusbits.txt'.");
            }
            catch
            {
                throw new IOException("Error opening 'statusbits.txt'.");
            }
        }
        /// <summary>
        /// True only if the name was loaded or added, because the indexer returns null otherwise.
        /// </summary>
        public bool contains(string funID)
        {
            return m_SBList[funID] != null;
        }
        public void Add(String id, Statusbits statusbits)
        {
            m_SBList.Add(id, statusbits);
        }
    }
}; 
