/*
 * Converts between strings and register buffers holding two ASCII characters per 16-bit value for
 * fixed-length text fields. StringLimit sets the field length and, from it, the byte and register
 * counts that both conversions share. intDataToStr unpacks registers into bytes, replaces illegal
 * characters and stops at the first NUL. strToIntData packs a string the same way, or refuses it
 * when it contains a listed character.
 */
using System;
using System.Linq;
using System.Text;

namespace Utility
{
    public class ClassStringRegEditor
    {
        private int m_iStringLimit = 20;

        public int StringLimit
        {
            get => m_iStringLimit;
            // Derives the buffer sizes: 20 characters give 22 bytes and 11 registers. An odd 21
            // gives 23 bytes but still 11 registers, because of integer division.
            set
            {
                m_iStringLimit = value;
                m_iByteLimit = m_iStringLimit + 2;
                m_iShortLimit = m_iByteLimit / 2;
            }
        }

        /// <summary>
        /// These initial sizes match the default limit of 20. The constructor then replaces them
        /// through StringLimit, since field initializers run before its body.
        /// </summary>
        private int m_iShortLimit = 11;
        private int m_iByteLimit = 22;

        public static string[] MsgRemoveChars = new[] { @"~", @"\" };

        public ClassStringRegEditor(int stringLimit)
        {
            StringLimit = stringLimit;
        }

        /// <summary>
        /// Convert Int16 data to printable ASCII string
        /// </summary>
        /// <param name="intbuffer">buffer of data</param>
        /// <param name="start">start point to convert</param>
        /// <param name="bdisplayMessage"> flag of messages display</param>
        public string intDataToStr(int[] intbuffer, int start, bool bdisplayMessage = false)
        {
            short[] sData = new short[m_iShortLimit];
            byte[] bData = new byte[m_iByteLimit];

            bool bIllegalChar = false;

            // Reads m_iShortLimit registers from start, so intbuffer must hold at least start +
            // m_iShortLimit values; each value is truncated to 16 bits.
            for (int i = start; i < start + m_iShortLimit; i++)
            {
                sData[i - start] = (short)intbuffer[i];
            }

            // BlockCopy keeps the in-memory layout, so on little-endian hardware each register's
            // low byte comes first, matching strToIntData. For example, registers 0x4241 and
            // 0x0043 give "ABC".
            Buffer.BlockCopy(sData, 0, bData, 0, m_iShortLimit * 2);

            int stopPoint = 0;
            for (; stopPoint < m_iByteLimit; stopPoint++)
            {
                // Bytes 0x01 to 0x1F, backslash and anything above 0x7D become '.'. The first zero
                // byte ends the text.
                if (bData[stopPoint] > 0 && bData[stopPoint] < 0x20 || bData[stopPoint] == '\\' || bData[stopPoint] > 0x7D)
                {
                    bData[stopPoint] = (byte)'.';
                    bIllegalChar = true;
                }
                else if (bData[stopPoint] == 0)
                {
                    stopPoint++;
                    break;
                }
            }

            // Zeroes everything after the terminator, so data left in the registers past it is
            // dropped.
            for (; stopPoint < m_iByteLimit; stopPoint++)
            {
                bData[stopPoint] = (byte)0;
            }

            if (bIllegalChar && bdisplayMessage)
            {
                CMessages.ShowInformationMessage(@"Illegal characters replaced. Save the updated lines to the control.", @"Illegal Characters");
            }


            // Decodes only the first m_iStringLimit bytes and trims trailing NULs.
            return Encoding.ASCII.GetString(bData, 0, m_iStringLimit).Trim('\0');
        }

        ///<summary>
        /// Convert input string to Int16 Data buffer
        ///</summary>
        ///<param name="val">String value</param>
        ///<param name="remove">special characters to remove</param>
        ///<param name="showMessage">show warning about Special Characters or not </param>
        public int[] strToIntData(string val, string[] remove, bool showMessage = true)
        {
            int[] intBuffer = null;

            // A string containing any entry of remove yields null instead of a buffer, so callers
            // must check the result.
            if (!remove.Any(symb => val.Contains(symb)))
            {
                intBuffer = new int[m_iShortLimit];
                // Each register takes two characters, the first in the low byte and the second in
                // the high byte, keeping only the low 8 bits of each char. The last register stays
                // 0, so with 11 registers at most 20 characters are stored and the rest are cut.
                for (int i = 0; i < m_iShortLimit - 1; i++)
                {
                    intBuffer[i] = 0;
                    if (val.Length > i * 2)
                    {
                        intBuffer[i] = val[i * 2] & 0xff;
                    }
                    if (val.Length > i * 2 + 1)
                    {
                        intBuffer[i] |= (val[i * 2 + 1] & 0xff) << 8;
                    }
                }
                intBuffer[m_iShortLimit - 1] = 0;
            }
            else if (showMessage)
            {
                StringBuilder listOfRemovedSymbols = new StringBuilder();
                for (int index = 0; index < remove.Length; index++)
                {
                    // Joins the entries as "'a', 'b' and 'c'"; for MsgRemoveChars this reads "'~'
                    // and '\'".
                    listOfRemovedSymbols.Append((index > 0 ? (index == remove.Length - 1 ? " and " : ", ") : "") + "'" + remove[index] + "'");
                }
                CMessages.ShowInformationMessage(@"Special Characters " + listOfRemovedSymbols + " are not allowed", "");
            }
            return intBuffer;
        }

        /// <summary>
        /// Rejects backslash and anything above 'z', so '{' through '~' are illegal here, while
        /// control characters pass.
        /// </summary>
        public bool IsCharacterLegal(char c)
        {
            bool isLegal = true;

            if ((c == '\\') || (c > 'z'))
            {
                isLegal = false;
            }

            return isLegal;
        }
    }
}
