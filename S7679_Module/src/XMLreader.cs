using System;
using System.IO;
using System.Text;
using System.Xml;
using DeviceDataSet;

namespace S7679_Module
{
	/// <summary>
	/// Reads the config part of a downloaded SOE/FLT/TSE file. The config is a MAIN document as
	/// CArchive.SaveSOEOSCTriggerFiles writes it (CFG ID="SYSTEM" with STR ID/V, then DATA with the
	/// SYSTEM settings and a trigger list of S N/V elements). A converted file is this config
	/// followed directly by the binary records.
	/// </summary>
	public class XMLreader
	{
		public const string EndTag = "</MAIN>";
		public byte[] buffercfg;
		public XmlDocument Document;

		/// <summary>
		/// Loads the downloaded config and writes its versions in the form the program's own
		/// writer uses: a FIRMWARE of bare digits ("347031502") becomes "D-0347V03.15.02", a
		/// SOFTWARE of bare digits ("031502") becomes "03.15.02". buffercfg gets the adjusted
		/// document (UTF-8, no byte order mark), ending with the closing MAIN tag.
		/// </summary>
		public void replaceversions(byte[] config)
		{
			Document = new XmlDocument();
			Document.LoadXml(Encoding.UTF8.GetString(config).TrimStart('\uFEFF'));
			if (Document.DocumentElement.Name != "MAIN")
				throw new XmlException("Not a downloaded config file (MAIN expected).");
			foreach (XmlElement el in Document.SelectNodes("/MAIN/CFG/STR[@ID='FIRMWARE' or @ID='SOFTWARE']"))
			{
				string v = el.GetAttribute("V").Trim();
				if (v.Length > 5 && IsDigits(v))
				{
					v = ContextStaticVaris.getFormattedFirmwareVersion(el.GetAttribute("ID") == "FIRMWARE" ? "D-0" : "", v);
					el.SetAttribute("V", v.TrimStart('V'));
				}
			}
			MemoryStream ms = new MemoryStream();
			using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
				Document.Save(w);
			buffercfg = ms.ToArray();
		}

		static bool IsDigits(string s)
		{
			foreach (char c in s)
				if (c < '0' || c > '9') return false;
			return true;
		}

		/// <summary>
		/// Splits a converted file into its config document and returns where the records start,
		/// or -1 when the file has no config part.
		/// </summary>
		public int ReadConvertedFile(byte[] file)
		{
			byte[] end = Encoding.ASCII.GetBytes(EndTag);
			for (int i = 0; i + end.Length <= file.Length; i++)
			{
				int k = 0;
				while (k < end.Length && file[i + k] == end[k]) k++;
				if (k < end.Length) continue;
				try
				{
					Document = new XmlDocument();
					Document.LoadXml(Encoding.UTF8.GetString(file, 0, i + k).TrimStart('\uFEFF'));
					return i + k;
				}
				catch (XmlException)
				{
					return -1;
				}
			}
			return -1;
		}

		/// <summary>A CFG/SYSTEM value ("NAME", "FIRMWARE", "SN"…), "" when absent.</summary>
		public string ConfigValue(string id)
		{
			XmlElement el = (XmlElement)Document.SelectSingleNode("/MAIN/CFG/STR[@ID='" + id + "']");
			return el == null ? "" : el.GetAttribute("V");
		}

		/// <summary>
		/// The event names: the N of each S in the trigger list (the DATA child that is not
		/// SYSTEM), in file order. Record event numbers index this list.
		/// </summary>
		public string[] EventNames()
		{
			XmlNodeList list = Document.SelectNodes("/MAIN/DATA/*[name()!='SYSTEM']/S");
			string[] names = new string[list.Count];
			for (int i = 0; i < names.Length; i++)
				names[i] = ((XmlElement)list[i]).GetAttribute("N");
			return names;
		}
	}
}
