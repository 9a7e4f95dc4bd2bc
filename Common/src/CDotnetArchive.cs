/*
 * Saves a keyed collection of strings, ints, floats, their arrays, byte arrays and nested
 * collections as XML, and loads it back, optionally encrypting the file with DES. Saving runs
 * CreateEncryptWriter, then OutputObjects, which recurses into nested sets. Loading runs
 * CreateDecryptReader, loads an XmlDocument, checks the root element's name and first attribute,
 * then runs InputObjects. All state is static: passwords and the two hooks for other types are
 * shared by every caller. The save and load methods clear the matching hook after use, so it must
 * be set again before each call that needs it. Failures come back as false, not as exceptions.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;

namespace Common
{
    public class CDotnetArchive
    {
        public delegate bool Delegate_ParseXMLNode(XmlNode node);
        public delegate bool Delegate_ParseXMLDocument(XmlDocument document);
        public delegate bool Delegate_WriteXMLFile(XmlWriter writer);

        /// <summary>
        /// Called for each child element with an unknown name during InputObjects; returning false
        /// stops the parse.
        /// </summary>
        public static Delegate_ParseXMLNode OnParseObjectsFromNode = null;
        /// <summary>
        /// Called by OutputObjects for entries of any type it does not handle. It gets only the
        /// writer, not the entry or its key.
        /// </summary>
        public static Delegate_WriteXMLFile OnWriteObjectsToFile = null;

        static string m_SettingPassWord = "CHANGEME";
        static string m_SetpointPassWord = "CHANGEME";

        /// <summary>
        /// Password used by SaveObjects and the LoadObjects overloads. Its length decides whether
        /// files are encrypted.
        /// </summary>
        public static string SettingFilePassWord
        {
            get { return m_SettingPassWord; }
            set { m_SettingPassWord = value; }
        }

        public static string SetpointFilePassWord
        {
            get { return m_SetpointPassWord; }
            set { m_SetpointPassWord = value; }
        }

        /// <summary>
        /// Reads and decrypts a whole file into a document and hands it to parseMethod, whose
        /// result is returned. Any exception, from opening, decryption, XML parsing or the
        /// callback, yields false.
        /// </summary>
        public static bool ParseXMLFromFile(string fileName, string password, Delegate_ParseXMLDocument parseMethod)
        {
            try
            {
                System.IO.FileStream fs =null;
                XmlReader reader = CreateDecryptReader(fileName, password, ref fs);
                XmlDocument document = new XmlDocument();
                document.Load(reader);

                bool ret = parseMethod(document);

                reader.Close();
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                return ret;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The text is parsed as plain XML with no decryption.
        /// </summary>
        public static bool ParseXMLFromString(string xmlText, string password, Delegate_ParseXMLDocument parseMethod)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(xmlText);
                return parseMethod(document);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Lets writeMethod write all the content and returns its result.
        /// </summary>
        public static bool WriteXmlFile(string fileName, string password, Delegate_WriteXMLFile writeMethod)
        {
            try
            {
                FileStream fs = null;
                XmlWriter writer = CreateEncryptWriter(fileName, password, ref fs);

                bool ret = writeMethod(writer);

                writer.Flush();
                // Closing the writer also closes the stream beneath it. On the encrypted path,
                // this makes the CryptoStream write its final padded block before fs is closed.
                writer.Close();
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                return ret;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes objects under a root element named type with an ID attribute, using
        /// SettingFilePassWord. Any exception returns false, and the open file stream is closed
        /// first.
        /// </summary>
        public static bool SaveObjects(string fileName, CCollectionBase objects, string type, string id)
        {
            System.IO.FileStream fs = null;
            try
            {
                using (XmlWriter writer = CreateEncryptWriter(fileName, m_SettingPassWord, ref fs))
                {
                    OutputObjects(writer, type, id, objects);

                    // Clears the write hook, so it applies to this one save only.
                    OnWriteObjectsToFile = null;

                    writer.Flush();
                }
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
            catch
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads only when the root element's name and its first attribute, both trimmed, match
        /// type and id. Entries are added into objects, which is not cleared first.
        /// </summary>
        public static bool LoadObjects(string fileName, CCollectionBase objects, string type, string id)
        {
            FileStream fs = null;
            try
            {
                using (XmlReader reader = CreateDecryptReader(fileName, m_SettingPassWord, ref fs))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(reader);
                    XmlElement element = document.DocumentElement;
                    if (element.Name.Trim() != type)
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs = null;
                        }
                        return false;
                    }
                    // Reads the attribute by position, which relies on ID being the first
                    // attribute, as OutputObjects writes it.
                    if (element.Attributes[0].Value.Trim() != id)
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs = null;
                        }
                        return false;
                    }

                    // Any nested sets are merged into matching keys already in objects.
                    InputObjects(element.ChildNodes, objects);

                    OnParseObjectsFromNode = null;
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
            }
            catch
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Like the overload above, but takes the root's first attribute as the id and returns it
        /// through the ref parameter, with no check on it.
        /// </summary>
        public static bool LoadObjects(string fileName, CCollectionBase objects, string type, ref string id)
        {
            FileStream fs = null;
            try
            {
                using (XmlReader reader = CreateDecryptReader(fileName, m_SettingPassWord, ref fs))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(reader);
                    XmlElement element = document.DocumentElement;
                    if (element.Name.Trim() != type)
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs = null;
                        }
                        return false;
                    }
                    id = element.Attributes[0].Value.Trim();
                    InputObjects(element.ChildNodes, objects);

                    OnParseObjectsFromNode = null;
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
            }
            catch
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts any root element and returns its name and first attribute through type and id.
        /// </summary>
        public static bool LoadObjects(string fileName, CCollectionBase objects, ref string type, ref string id)
        {
            try
            {
                FileStream fs = null;
                XmlReader reader = CreateDecryptReader(fileName, m_SettingPassWord, ref fs);
                XmlDocument document = new XmlDocument();
                document.Load(reader);

                XmlElement element = document.DocumentElement;
                type = element.Name.Trim();
                id = element.Attributes[0].Value.Trim();
                InputObjects(element.ChildNodes, objects);

                OnParseObjectsFromNode = null;

                reader.Close();
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same checks as LoadObjects, applied to plain XML text with no decryption and no stream
        /// to close.
        /// </summary>
        public static bool LoadObjectsFromString(string textObjects, CCollectionBase objects, string type, string id)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(textObjects);

                XmlElement element = document.DocumentElement;
                if (element.Name.Trim() != type) return false;
                if (element.Attributes[0].Value.Trim() != id) return false;

                InputObjects(element.ChildNodes, objects);

                OnParseObjectsFromNode = null;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes one element per entry, with the entry's key as ID. For example, key "Gain"
        /// holding 1.5f becomes a FLOAT element with V="1.5". Entries of other types are left to
        /// OnWriteObjectsToFile, or skipped when it is null.
        /// </summary>
        protected static void OutputObjects(XmlWriter writer, string type, string id, CCollectionBase objects)
        {
            writer.WriteStartElement(type);
            writer.WriteAttributeString("ID", id);

            for (int i = 0; i < objects.Count; i++)
            {
                object obj = objects[i];
                if (obj is string)
                {
                    writer.WriteStartElement("STR");
                    writer.WriteAttributeString("ID", objects.GetKey(i));
                    writer.WriteAttributeString("V", (string)obj);
                    writer.WriteEndElement();
                }
                else if (obj is string[])
                {
                    writer.WriteStartElement("STRs");
                    writer.WriteAttributeString("ID", objects.GetKey(i));

                    string[] objs = (string[])obj;
                    for (int k = 0; k < objs.Length; k++)
                    {
                        // Array items are written as attributes S0, S1 and so on. InputObjects
                        // reads them back by position, not by name.
                        writer.WriteAttributeString("S" + k.ToString(), objs[k]);
                    }
                    writer.WriteEndElement();
                }
                else if (obj is int)
                {
                    writer.WriteStartElement("INT");
                    writer.WriteAttributeString("ID", objects.GetKey(i));
                    writer.WriteAttributeString("V", ((int)obj).ToString());
                    writer.WriteEndElement();
                }
                else if (obj is int[])
                {
                    writer.WriteStartElement("INTs");
                    writer.WriteAttributeString("ID", objects.GetKey(i));

                    int[] objs = (int[])obj;
                    for (int k = 0; k < objs.Length; k++)
                    {
                        writer.WriteAttributeString("I" + k.ToString(), objs[k].ToString());
                    }
                    writer.WriteEndElement();
                }
                else if (obj is float)
                {
                    writer.WriteStartElement("FLOAT");
                    writer.WriteAttributeString("ID", objects.GetKey(i));
                    // Floats are written with "g" in the current culture, and InputObjects parses
                    // them in the current culture too.
                    writer.WriteAttributeString("V", ((float)obj).ToString("g"));
                    writer.WriteEndElement();
                }
                else if (obj is float[])
                {
                    writer.WriteStartElement("FLOATs");
                    writer.WriteAttributeString("ID", objects.GetKey(i));

                    float[] objs = (float[])obj;
                    for (int k = 0; k < objs.Length; k++)
                    {
                        writer.WriteAttributeString("I" + k.ToString(), objs[k].ToString("g"));
                    }
                    writer.WriteEndElement();
                }
                else if (obj is byte[])
                {
                    writer.WriteStartElement("BYTEs");
                    writer.WriteAttributeString("ID", objects.GetKey(i));
                    byte[] objs = (byte[])obj;
                    string text = "";
                    for (int k = 0; k < objs.Length; k++)
                    {
                        // Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} becomes
                        // "0AFF".
                        text += objs[k].ToString("X2");
                    }
                    writer.WriteAttributeString("V", text);
                    writer.WriteEndElement();
                }
                else if (obj is CCollectionBase)
                {
                    // A nested collection recurses as a SETs element named by its key.
                    OutputObjects(writer, "SETs", objects.GetKey(i), (CCollectionBase)obj);
                }
                else if (OnWriteObjectsToFile != null)
                {
                    OnWriteObjectsToFile(writer);
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Adds one entry to objects for each child element, using the element's first attribute as
        /// the key. It returns false as soon as an element has an unknown name that the hook does
        /// not accept. Entries added before that point stay in objects.
        /// </summary>
        public static bool InputObjects(XmlNodeList collection, CCollectionBase objects)
        {
            foreach (XmlNode node in collection)
            {
                string name = node.Name;
                string key = node.Attributes[0].Value.Trim();

                switch (name)
                {
                    case "SETs":
                        {
                            if (node.ChildNodes != null)
                            {
                                // Merges into the collection already stored under the key, or else
                                // into the result of adding a new one, so repeated SETs keys
                                // combine.
                                CCollectionBase objs = (CCollectionBase)(objects[key] ?? objects.Add(key, new CCollectionBase()));
                                InputObjects(node.ChildNodes, objs);
                            }
                        }
                        break;
                    case "STRs":
                        {
                            // The array length is the attribute count minus the key. For example,
                            // an INTs element with ID, I0="3" and I1="7" gives {3, 7}.
                            string[] objs = new string[node.Attributes.Count - 1];
                            for (int k = 0; k < objs.Length; k++)
                            {
                                objs[k] = node.Attributes[k + 1].Value.Trim();
                            }
                            objects.Add(key, objs);
                        }
                        break;
                    case "STR":
                        // The value is trimmed, so leading and trailing spaces in a saved string
                        // do not survive a round trip.
                        objects.Add(key, node.Attributes[1].Value.Trim());
                        break;
                    case "INT":
                        objects.Add(key, int.Parse(node.Attributes[1].Value));
                        break;
                    case "INTs":
                        {
                            int[] objs = new int[node.Attributes.Count - 1];
                            for (int k = 0; k < objs.Length; k++)
                            {
                                objs[k] = int.Parse(node.Attributes[k + 1].Value);
                            }
                            objects.Add(key, objs);
                        }
                        break;
                    case "FLOAT":
                        objects.Add(key, float.Parse(node.Attributes[1].Value));
                        break;
                    case "FLOATs":
                        {
                            float[] objs = new float[node.Attributes.Count - 1];
                            for (int k = 0; k < objs.Length; k++)
                            {
                                objs[k] = float.Parse(node.Attributes[k + 1].Value);
                            }
                            objects.Add(key, objs);
                        }
                        break;
                    case "BYTEs":
                        {
                            // Two hex digits make one byte, so "0AFF" gives two bytes. A trailing
                            // odd digit is ignored.
                            byte[] objs = new byte[node.Attributes[1].Value.Length / 2];
                            for (int k = 0; k < objs.Length; k++)
                            {
                                objs[k] = byte.Parse(node.Attributes[1].Value.Substring(k * 2, 2), NumberStyles.HexNumber);
                            }
                            objects.Add(key, objs);
                        }
                        break;
                    default:
                        // When the hook is null or returns false, parsing stops with false.
                        if (OnParseObjectsFromNode == null || !OnParseObjectsFromNode(node))
                            return false;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Passwords of 5 or more characters produce a DES-encrypted file; otherwise the XML is
        /// written as plain text. FileMode.Create overwrites any existing file. fs is set only on
        /// the encrypted path, so callers test it for null before closing.
        /// </summary>
        public static XmlWriter CreateEncryptWriter(string fileName, string passWord, ref System.IO.FileStream fs)
        {
            try
            {
                System.Xml.XmlTextWriter writer;
                if (passWord != null && passWord.Length >= 5)
                {
                    fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    des.Mode = CipherMode.ECB;
                    des.Padding = PaddingMode.Zeros;
                    // The password's ASCII bytes serve as both key and IV. A DES key is 8 bytes,
                    // so any other length makes this setter throw, and that exception reaches the
                    // caller.
                    des.Key = Encoding.ASCII.GetBytes(passWord);
                    des.IV = Encoding.ASCII.GetBytes(passWord);
                    writer = new XmlTextWriter(new CryptoStream(fs, des.CreateEncryptor(), CryptoStreamMode.Write), Encoding.UTF8);
                }
                else
                    writer = new XmlTextWriter(fileName, Encoding.UTF8);

                writer.Formatting = Formatting.Indented;
                writer.Indentation = 2;

                return writer;
            }
            catch
            {
                throw;
            }
        }

        public static XmlReader CreateDecryptReader(string fileName, string passWord, ref System.IO.FileStream fs)
        {
            try
            {
                XmlReaderSettings xrs = new XmlReaderSettings();
                xrs.IgnoreComments = true;
                // Passwords of 4 or more characters take the decrypting path; shorter ones read
                // the file as plain XML. Both paths drop comments.
                if (passWord != null && passWord.Length >= 4)
                {
                    fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    des.Mode = CipherMode.ECB;
                    des.Padding = PaddingMode.Zeros;
                    des.Key = Encoding.ASCII.GetBytes(passWord);
                    des.IV = Encoding.ASCII.GetBytes(passWord);
                    XmlTextReader textReader = new XmlTextReader(new CryptoStream(fs, des.CreateDecryptor(), CryptoStreamMode.Read));
                    // A document containing a DTD is rejected with an exception instead of being
                    // processed, and no external resources are resolved.
                    textReader.DtdProcessing = DtdProcessing.Prohibit;
                    textReader.XmlResolver = null;
                    return XmlReader.Create(textReader, xrs);
                }
                else
                    return XmlReader.Create(fileName, xrs);
            }
            catch
            {
                throw;
            }
        }
    }
}
