using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text.RegularExpressions;
using IPSLogicCmn;

namespace GatesWpf
{
    /// <summary>
    /// The status bits of one statusbits.txt, as the editor's dialogs read them. The bits come from
    /// IPSLogicCmn.CStatusBits. A line may carry a description after the bit number
    /// ("NAME bit description"); a bit without one is described by its own name.
    /// </summary>
    public class ClassStatusBitsConversion
    {
        private readonly CStatusBits m_statusBits;
        private readonly Dictionary<string, string> m_descriptions = new Dictionary<string, string>();

        /// <summary>
        /// Throws the IOException of CStatusBits.LoadStatusBits when the file can't be read.
        /// </summary>
        public ClassStatusBitsConversion(string sbFileName, IPSLogic.LogicType logicType)
        {
            m_statusBits = new CStatusBits(logicType);
            m_statusBits.LoadStatusBits(sbFileName);
            foreach (string line in File.ReadAllLines(sbFileName))
            {
                Match m = Regex.Match(line, @"^([^#\s]\S*)[ \t]+\d+[ \t]+(\S.*)$");
                if (m.Success)
                    m_descriptions[m.Groups[1].Value] = m.Groups[2].Value;
            }
        }

        public ObservableCollection<Statusbits> getStatusBitsList()
        {
            return new ObservableCollection<Statusbits>(m_statusBits.getStatusBitsList());
        }

        public string GetDescriptionFromFunction(string function)
        {
            return m_descriptions.TryGetValue(function, out string description) ? description : function;
        }
    }
}
