/*
 * Serializes a CCollectionBase tree to XML and back, optionally through a DES CryptoStream keyed
 * from a password. SaveObjects opens a writer with CreateEncryptWriter and passes it to
 * OutputObjects, which writes one tagged element per entry and recurses into nested collections.
 * The LoadObjects overloads open a reader with CreateDecryptReader, check or return the root's
 * name and first attribute, and pass the children to InputObjects, which rebuilds the entries.
 * Types without a built-in tag go through the static hooks OnWriteObjectsToFile and
 * OnParseObjectsFromNode, which these methods clear after a run, so a caller sets them before each
 * call. The Save, Load and Parse methods catch every exception and return false.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Security.Cryptography;


namespace AuthorizationUtility
{
	/// <summary>
	/// Reads and writes collections as (optionally encrypted) XML files.
	/// </summary>
	public class CArchive
	{
		public CArchive()
		{
		}

		#region Paser from Xml

        public delegate bool Delegate_ParseXMLDocument(XmlDocument document);
		public delegate bool Delegate_ParseXMLNode(XmlNode node);
		public delegate bool Delegate_WriteXMLFile(XmlTextWriter writer);

		/// <summary>
		/// Called by InputObjects for any element whose tag is not built in. A false result makes
		/// InputObjects return false. Being static, it is shared by every caller.
		/// </summary>
		public static Delegate_ParseXMLNode OnParseObjectsFromNode = null;
		/// <summary>
		/// Called by OutputObjects for an entry of any type it does not handle itself. The hook
		/// gets only the writer, not the entry or its key. When no hook is set, such entries are
		/// skipped.
		/// </summary>
		public static Delegate_WriteXMLFile OnWriteObjectsToFile = null;

		/// <summary>
		/// Loads the whole file into an XmlDocument and returns whatever parseMethod returns. An
		/// exception from opening, decrypting, parsing or parseMethod itself yields false.
		/// </summary>
		public static bool ParseXMLFromFile(string fileName,string password,Delegate_ParseXMLDocument parseMethod)
		{
			try{
				FileStream fs = null ;
				XmlTextReader reader = CreateDecryptReader(fileName,password,ref fs);
				XmlDocument document = new XmlDocument();
				document.Load(reader);
				bool ret = parseMethod(document);
				reader.Close(); 
				// fs is non-null only when CreateDecryptReader built a CryptoStream. In the plain
				// case the reader opened the file itself, and closing the reader releases it.
				if(fs!=null)
				{
					fs.Close();
					fs = null ;
				}
				return ret; 
			}
			catch
			{
				return false;
			}
		    
		}

		/// <summary>
		/// Same as ParseXMLFromFile, but for XML already in memory, with no decryption step.
		/// </summary>
		public static bool ParseXMLFromString(string xmlText,string password,Delegate_ParseXMLDocument parseMethod)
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


		#endregion


		#region Fast ObjectsToXMlFile

        /// <summary>
        /// Static key used by SaveObjects and every LoadObjects overload. Setting
        /// SettingFilePassWord changes it for all later calls.
        /// </summary>
        private static string m_SettingPassWord = "CHANGEME";
		private static string m_SetpointPassWord = "CHANGEME";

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
		/// Writes objects under a root element named type, with an ID attribute of id, encrypted
		/// with the setting password.
		/// </summary>
		public static bool SaveObjects(string fileName,CCollectionBase objects,string type,string id)
		{
			try{

				FileStream fs = null ;
				XmlTextWriter writer = CreateEncryptWriter(fileName,m_SettingPassWord,ref fs);
				OutputObjects(writer,type,id,objects);
				// Clearing the hook here limits it to this one save.
				OnWriteObjectsToFile = null;

				// The writer must be closed before fs. Closing it closes the CryptoStream, which
				// writes its final padded block into fs.
				writer.Flush();
				writer.Close();
				if(fs!=null)
				{
					fs.Close();
					fs = null ;
				}
			}
			catch
			{
				return false; 
			}
			return true; 
		}

		/// <summary>
		/// Loads only when the trimmed root name equals type and the trimmed first attribute equals
		/// id. A mismatch returns false before any entry is added.
		/// </summary>
		public static bool LoadObjects(string fileName,CCollectionBase objects,string type,string id)
		{
			try{
				FileStream fs = null ;
				XmlTextReader reader = CreateDecryptReader(fileName,m_SettingPassWord,ref fs);
				XmlDocument document = new XmlDocument();
				document.Load(reader);

				XmlElement root = document.DocumentElement;
				if(root.Name.Trim() != type)return false;
				// Attributes[0] is the ID that OutputObjects writes first. A root with no
				// attributes throws, and the catch returns false.
				if(root.Attributes[0].Value.Trim()!= id)return false;

				InputObjects(root.ChildNodes,objects);
				// The parse hook is cleared only after InputObjects. An early return or an
				// exception leaves it set.
				OnParseObjectsFromNode = null;
				reader.Close(); 
				if(fs!=null)
				{
					fs.Close();
					fs = null ;
				}
			}
			catch
			{
				return false; 
			}
			return true;
		}

		/// <summary>
		/// Checks only the root name and hands the first attribute back through id. id is assigned
		/// before the children are read, so it is set even when a later step fails.
		/// </summary>
		public static bool LoadObjects(string fileName,CCollectionBase objects,string type,ref string id)
		{
			try{
				FileStream fs = null ;
				XmlTextReader reader = CreateDecryptReader(fileName,m_SettingPassWord,ref fs);
				XmlDocument document = new XmlDocument();
				document.Load(reader);

				XmlElement root = document.DocumentElement;
				if(root.Name.Trim() != type)return false;
				id   = root.Attributes[0].Value.Trim();

				InputObjects(root.ChildNodes,objects);
				OnParseObjectsFromNode = null;
				reader.Close(); 
				if(fs!=null)
				{
					fs.Close();
					fs = null ;
				}
			}
			catch
			{
				return false; 
			}
			return true;
		}

		/// <summary>
		/// Accepts any root and returns its name and first attribute through type and id.
		/// </summary>
		public static bool LoadObjects(string fileName,CCollectionBase objects,ref string type,ref string id)
		{
			try{
				FileStream fs = null ;
				XmlTextReader reader = CreateDecryptReader(fileName,m_SettingPassWord,ref fs);
				XmlDocument document = new XmlDocument();
				document.Load(reader);

				XmlElement root = document.DocumentElement;

				type   = root.Name.Trim();
				id     = root.Attributes[0].Value.Trim();

				InputObjects(root.ChildNodes,objects);
				OnParseObjectsFromNode = null;
				reader.Close(); 
				if(fs!=null)
				{
					fs.Close();
					fs = null ;
				}
			}
			catch
			{
				return false; 
			}
			return true;
		}

		/// <summary>
		/// Same checks as the first LoadObjects overload, applied to plain XML text instead of a
		/// file.
		/// </summary>
		public static bool LoadObjectsFromString(string textObjects,CCollectionBase objects,string type,string id)
		{
			try{

				XmlDocument document = new XmlDocument();
				document.LoadXml(textObjects);
				XmlElement root = document.DocumentElement;
				if(root.Name.Trim() != type)return false;
				if(root.Attributes[0].Value.Trim()!= id)return false;

				InputObjects(root.ChildNodes,objects);
				OnParseObjectsFromNode = null;
			}
			catch
			{
				return false; 
			}
			return true;
		}

		/// <summary>
		/// Writes a start element named type with an ID attribute, then one child per entry, with
		/// the entry's key as its ID. Each child's tag comes from the entry's runtime type.
		/// Attribute order matters: InputObjects reads ID as the first attribute and the values by
		/// position after it.
		/// </summary>
		protected static void OutputObjects(XmlTextWriter writer,string type,string id,CCollectionBase objects)
		{
			writer.WriteStartElement(type);
			writer.WriteAttributeString("ID",id);
			
			for(int i = 0;i<objects.Count;i++)
			{
				object element = objects[i];

				if(element is string)
				{
					writer.WriteStartElement("STR");
					writer.WriteAttributeString("ID",objects.GetKey(i));
					writer.WriteAttributeString("V",(string)element);
					writer.WriteEndElement();
					continue;
				}

				// Each array element becomes its own attribute, S0, S1 and so on. For example,
				// {"a","b"} gives ID, S0="a", S1="b". An empty array leaves only ID.
				if(element is string[])
				{
					writer.WriteStartElement("STRs");
					writer.WriteAttributeString("ID",objects.GetKey(i));
					string[] arraySTR = (string[])element;
					for(int j = 0;j<arraySTR.Length;j++)
					{
						writer.WriteAttributeString("S"+j.ToString(),arraySTR[j]);
					}
					writer.WriteEndElement();
					continue;
				}

				if(element is int)
				{
					writer.WriteStartElement("INT");
					writer.WriteAttributeString("ID",objects.GetKey(i));
					writer.WriteAttributeString("V",((int)element).ToString());
					writer.WriteEndElement();
					continue;
				}

				if(element is int[])
				{
					writer.WriteStartElement("INTs");
					writer.WriteAttributeString("ID",objects.GetKey(i));
					int[] arrayINT = (int[])element;
					for(int j = 0;j<arrayINT.Length;j++)
					{
						writer.WriteAttributeString("I"+j.ToString(),arrayINT[j].ToString());
					}
					writer.WriteEndElement();
					continue;
				}

				if(element is float)
				{
					writer.WriteStartElement("FLOAT");
					writer.WriteAttributeString("ID",objects.GetKey(i));
					// The "g" format here and float.Parse in InputObjects both follow the current
					// culture.
					writer.WriteAttributeString("V",((float)element).ToString("g"));
					writer.WriteEndElement();
					continue;
				}

				// Float arrays reuse the I0, I1 attribute names of int arrays, so only the tag
				// tells them apart.
				if(element is float[])
				{
					writer.WriteStartElement("FLOATs");
					writer.WriteAttributeString("ID",objects.GetKey(i));
					float[] arrayFloat = (float[])element;
					for(int j = 0;j<arrayFloat.Length;j++)
					{
						writer.WriteAttributeString("I"+j.ToString(),arrayFloat[j].ToString("g"));
					}
					writer.WriteEndElement();
					continue;
				}

				if(element is byte[])
				{
					writer.WriteStartElement("BYTEs");
					writer.WriteAttributeString("ID",objects.GetKey(i));
					byte[] arrayByte = (byte[])element;
					string byteValue = "";
					// Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF".
					for(int j = 0;j<arrayByte.Length;j++)
					{
						byteValue += arrayByte[j].ToString("X2");
					}
					
					writer.WriteAttributeString("V",byteValue);
					writer.WriteEndElement();
					continue;
				}

				// Tested after the array types. Any CCollectionBase, including CCollection<T>, is
				// written as a SETs element under this entry's key.
				if(element is CCollectionBase)
				{
					OutputObjects(writer, "SETs", objects.GetKey(i), (CCollectionBase)element);
					continue;
				}

				if(OnWriteObjectsToFile != null)
				{
					OnWriteObjectsToFile(writer);
					continue;
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Rebuilds entries from elements written by OutputObjects: the first attribute is the key
		/// and the rest are values by position. Add replaces the earlier value of a repeated key.
		/// Nothing is caught here, so a bad number or a missing attribute throws to the caller. An
		/// unknown tag with no hook returns false at once and keeps the entries read so far.
		/// </summary>
		public static bool InputObjects(XmlNodeList collection,CCollectionBase objects)
		{
			foreach(XmlNode node in collection)
			{
				// Comment nodes have no attributes to take a key from.
				if(node.NodeType == XmlNodeType.Comment)continue;


				string id = node.Attributes[0].Value.Trim();

				switch(node.Name)
				{
					case "SETs":
						if(node.ChildNodes != null)
						{
							// Merges into an existing collection under the same key, or creates
							// one. Add returns the new set so it can be filled. A non-collection
							// value under that key makes the cast throw.
							CCollectionBase newset = (CCollectionBase)(objects[id]==null?objects.Add(id,new CCollectionBase()) : objects[id]);
							InputObjects(node.ChildNodes,newset);
						}
						break;
					case "STRs":
						// Every attribute after ID is one element. For example, ID, S0, S1 gives
						// Count 3 and a 2-element array.
						string[] arrayStr = new string[node.Attributes.Count-1];
						for(int i = 0 ; i<arrayStr.Length;i++)
						{
							arrayStr[i] = node.Attributes[i+1].Value.Trim();
						}
						objects.Add(id,arrayStr);
						break;
					case "STR":
						objects.Add(id,node.Attributes[1].Value.Trim());
						break;
					case "INT":
						objects.Add(id,Int32.Parse(node.Attributes[1].Value));
						break;
					case "INTs":
						int[] arrayInt = new int[node.Attributes.Count-1];
						for(int i = 0 ; i<arrayInt.Length;i++)
						{
							arrayInt[i] = Int32.Parse(node.Attributes[i+1].Value);
						}
						objects.Add(id,arrayInt);
						break;
					case "FLOAT":
						objects.Add(id,float.Parse(node.Attributes[1].Value));
						break;
					case "FLOATs":
						float[] arrayFloat = new float[node.Attributes.Count-1];
						for(int i = 0 ; i<arrayFloat.Length;i++)
						{
							arrayFloat[i] = float.Parse(node.Attributes[i+1].Value);
						}
						objects.Add(id,arrayFloat);
						break;
					case "BYTEs":
						// Two hex digits per byte: "0AFF" has length 4 and gives {0x0A, 0xFF}. An
						// odd trailing digit is ignored.
						byte[] arrayByte = new byte[node.Attributes[1].Value.Length/2];
						for(int i = 0 ; i<arrayByte.Length;i++)
						{
							arrayByte[i] = Byte.Parse(node.Attributes[1].Value.Substring(i*2,2),System.Globalization.NumberStyles.HexNumber);
						}
						objects.Add(id,arrayByte);
						break;
					default:
						if(OnParseObjectsFromNode != null)
						{
							if(!OnParseObjectsFromNode(node)) return false;
							break;
						}
						return false;
				}
			}
			return true;
		}


		#endregion


		#region File Encryption/ Decryption

		/// <summary>
		/// Returns an indented UTF-8 XmlTextWriter. It writes through a DES CryptoStream when the
		/// password has at least 5 characters, otherwise straight to the file. fs receives the
		/// FileStream only in the encrypted case.
		/// </summary>
		public static XmlTextWriter CreateEncryptWriter(string fileName,string passWord,ref FileStream fs)
		{
			XmlTextWriter writer;

			if (passWord != null && passWord.Length >= 5)
			{
				writer = new XmlTextWriter(CreateCryptoStream(fileName, passWord, ref fs, false), System.Text.Encoding.UTF8);
			}
			else
			{
				writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
			}
				
			writer.Formatting = Formatting.Indented;
			writer.Indentation =2;

			return writer;
		}

		/// <summary>
		/// Decrypts when the password has at least 4 characters. fs is set only in that case, and
		/// exceptions propagate unchanged.
		/// </summary>
		public static XmlTextReader CreateDecryptReader(string fileName,string passWord,ref FileStream fs)
		{
			try
			{
				if (passWord != null && passWord.Length >= 4)
				{
					return new XmlTextReader(CreateCryptoStream(fileName, passWord, ref fs, true));
				}

				return new XmlTextReader(fileName);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Plain-text writer with the same password rule as CreateEncryptWriter.
		/// </summary>
		public static StreamWriter CreateEncryptStreamWriter(string fileName, string passWord, ref FileStream fs)
		{
			StreamWriter writer;

			if (passWord != null && passWord.Length >= 5)
			{
				writer = new StreamWriter(CreateCryptoStream(fileName, passWord, ref fs, false), System.Text.Encoding.UTF8);
			}
			else
			{
				writer = new StreamWriter(fileName);
			}
			return writer;
		}

		/// <summary>
		/// Plain-text reader with the same password rule as CreateDecryptReader.
		/// </summary>
		public static StreamReader CreateDecryptStreamReader(string fileName, string passWord, ref FileStream fs)
		{
			try
			{
				if (passWord != null && passWord.Length >= 4)
				{
					return new StreamReader(CreateCryptoStream(fileName, passWord, ref fs, true));
				}

				return new StreamReader(fileName);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Builds a DES stream over a new FileStream: it opens an existing file for reading, or
		/// creates or truncates one for writing. The FileStream comes back through fs so the caller
		/// can close it. The first eight ASCII bytes of the password serve as both key and IV. DES
		/// takes exactly 8 bytes, so a shorter password makes the Key setter throw.
		/// </summary>
		public static CryptoStream CreateCryptoStream(string fileName, string passWord, ref FileStream fs, bool read)
		{
			if (passWord.Length > 8) passWord = passWord.Substring(0, 8);

			fs = read ? new FileStream(fileName, FileMode.Open, FileAccess.Read) : new FileStream(fileName, FileMode.Create, FileAccess.Write);
			var desc = new DESCryptoServiceProvider();
			desc.Key = Encoding.ASCII.GetBytes(passWord); 
			desc.IV = Encoding.ASCII.GetBytes(passWord); 
			return new CryptoStream(fs, read ? desc.CreateDecryptor() : desc.CreateEncryptor(), read ? CryptoStreamMode.Read : CryptoStreamMode.Write);
		}

		/// <summary>
		/// Uses the same key derivation as CreateCryptoStream. The nested using blocks dispose the
		/// StreamWriter first, so the CryptoStream writes its final block before the file closes.
		/// </summary>
		public static void EncryptTextToFile(String data, String fileName, String passWord)
		{

			if (passWord.Length > 8) passWord = passWord.Substring(0, 8);

			var bytes =  Encoding.ASCII.GetBytes(passWord); 
			using (var fs = File.Open(fileName, FileMode.Create))
			{
				using (var cs = new CryptoStream(fs, new DESCryptoServiceProvider().CreateEncryptor(bytes, bytes), CryptoStreamMode.Write))
				{
					using (var sw = new StreamWriter(cs))
					{
						sw.Write(data);
					}
				}
			}
		}

		/// <summary>
		/// Inverse of EncryptTextToFile: it takes the same key and IV from the password and returns
		/// the whole decrypted text.
		/// </summary>
		public static String DecryptTextFromFile(String fileName, String passWord)
		{
			if (passWord.Length > 8) passWord = passWord.Substring(0, 8);
			var bytes = Encoding.ASCII.GetBytes(passWord); 
			using (var fs = File.Open(fileName, FileMode.Open))
			{
				using (var cs = new CryptoStream(fs, new DESCryptoServiceProvider().CreateDecryptor(bytes, bytes), CryptoStreamMode.Read))
				{
					using (var sr = new StreamReader(cs))
					{
						return sr.ReadToEnd();
					}
				}
			}
		}
		#endregion
	}
}
