/*
 * Turns a menu item's Tag into typed settings: availability letters, a start and end version, a
 * 16-bit permission mask, a name, and functions to run. The constructor either copies another
 * instance or parses a tag string in one of three forms. Every value except Name is fixed once
 * constructed. The availability flags each test the stored letters for one character.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Utility
{
    public class CMenuItemData
    {
        #region private vars
        /// <summary>
        /// Values kept when the tag is "SKIP" or "FUN,…": start version 0, end version -1, all 16
        /// permission bits set, and empty availability and name.
        /// </summary>
        private int m_startVersion;
        private string m_availability = "";
        private int m_endVersion = -1;
        private uint m_permissionBits = 0xFFFF;
        private string m_itemName = "";
        private bool m_skipOption;
        private string m_funcToExecute;
        private string m_postFuncToExecute;

        #endregion

        #region ctor
        /// <summary>
        /// Takes another CMenuItemData, whose values are copied, or a string. Any other non-null
        /// type fails the string cast with InvalidCastException.
        /// </summary>
        public CMenuItemData(object tagData)
        {
            if (tagData == null)
                throw new ArgumentNullException("tagData", "Tag parameter have to be defined.");

            if (tagData is CMenuItemData)
            {
                var menuItem = (CMenuItemData)tagData;
                #region Copy From Menu Menu Item
                m_availability = menuItem.Availability;
                m_startVersion = menuItem.StartVersion;
                m_endVersion = menuItem.EndVersion;
                m_permissionBits = menuItem.Permission;
                Name = menuItem.Name;
                m_skipOption = menuItem.SkipOptionCheck;
                m_funcToExecute = menuItem.FuncToExecute;
                m_postFuncToExecute = menuItem.PostFuncToExecute;
                #endregion
            }
            else
            {
                string tagDataStr = (string)tagData;
                #region Parse Tag string to Menu Item Data properties
                // "SKIP" only sets the skip flag. "FUN," stores everything after its four
                // characters as the function name. Either way, all other fields keep their
                // defaults.
                if (tagDataStr == "SKIP")
                    m_skipOption = true;
                else if (tagDataStr.StartsWith("FUN,"))
                    m_funcToExecute = tagDataStr.Substring(4);
                else
                {
                    // The expected layout is availability,start,end,0xPPPP with an optional ,name.
                    // For example, "FC,0,-1,0x0002,Name" gives availability "FC", versions 0 and
                    // -1, permission 2 and name "Name". The pattern is anchored only at the end,
                    // so a match can begin after leading text.
                    Regex tagParamsRegEx =
                            new Regex(@"(?<availability>[\w]+),(?<stDate>[\d]+),(?<endDate>-?[\d]+),(?<perm>0x[\w]{4})(,(?<name>[\s\w]*))?$");
                    Match tagParams = tagParamsRegEx.Match(tagDataStr);

                    if (tagParams.Success)
                    {
                        #region Assign properties from Tag
                        m_availability = tagParams.Groups["availability"].Value;
                        m_startVersion = Int32.Parse(tagParams.Groups["stDate"].Value);
                        m_endVersion = Int32.Parse(tagParams.Groups["endDate"].Value);
                        // The four characters after "0x" are parsed as hex. \w also admits non-hex
                        // letters, which make UInt32.Parse throw FormatException.
                        m_permissionBits = UInt32.Parse(tagParams.Groups["perm"].Value.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture);
                        // A name starting with "PFUN " names a function to run afterwards and
                        // leaves Name empty. When the name group is absent, its value is an empty
                        // string.
                        if (tagParams.Groups["name"].Value.StartsWith("PFUN "))
                        {
                            m_postFuncToExecute = tagParams.Groups["name"].Value.Substring(5);
                        }
                        else
                        {
                            m_itemName = tagParams.Groups["name"].Value;
                        }
                        #endregion
                    }
                    else
                    {
                        throw (new ArgumentException(@"Not all parameters are present in the Tag. The format should be like this: 'FC,0,-1,0x0002,Name' "));
                    }
                    #endregion
                }
            }
        }
        #endregion

        #region Properties

        public int StartVersion
        {
            get => m_startVersion;
        }
        public int EndVersion
        {
            get => m_endVersion;
        }
        public UInt32 Permission
        {
            get => m_permissionBits;
        }

        /// <summary>
        /// Name of Menu Item
        /// </summary>
        public string Name
        {
            get => m_itemName;
            set => m_itemName = value;
        }

        /// <summary>
        /// Available options:
        /// U - USB
        /// C - Communication
        /// A - Factory
        /// F - File
        /// B - Bootloader
        /// S - Synchro
        /// L - LabMode
        /// N - Normal
        /// P - Comm Bootloader
        /// </summary>
        public string Availability
        {
            get => m_availability;
        }

        /// <summary>
        /// Each flag is a substring test, so availability "FC" counts as both a file option and a
        /// connected option.
        /// </summary>
        public bool isFactoryOption
        {
            get => m_availability.Contains("A");
        }
        public bool isFileOption
        {
            get => m_availability.Contains("F");
        }
        public bool isConnectedOption
        {
            get => m_availability.Contains("C");
        }
        public bool isBootloaderOption
        {
            get => m_availability.Contains("B");
        }
        public bool isSynchroOption
        {
            get => m_availability.Contains("S");
        }
        public bool isLabModeOption
        {
            get => m_availability.Contains("L");
        }
        public bool SkipOptionCheck
        {
            get => m_skipOption;
        }
        public string FuncToExecute
        {
            get => m_funcToExecute;
        }
        public string PostFuncToExecute
        {
            get => m_postFuncToExecute;
        }
        #endregion
    }
}
