/*
 * Moves device data between XML and the in-memory collections: setpoint, setting, enum, table,
 * curve, calibration and generic keyed collections. Most files pass through a DES stream keyed
 * from one of two static passwords. Loading parses a document, builds CSetpoints groups in
 * document order with Register, Next and Previous links, then wires range-reference handlers so
 * one setpoint's value can reshape others' ranges. Saving an SPF writes flat S elements with N and
 * V attributes to the encrypted writer and mirrors them to a plain temp file, whose length sets
 * how many spaces pad the output. Static fields carry state between calls: RefSpSet is rebuilt by
 * each setpoint load, getinfo carries the SPF header from reading to writing, and
 * lastReg_double/lastValue join two consecutive GetSetpointFromNode calls, so setpoints must be
 * parsed in file order.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Cryptography;
using Setpoint;
using Utility;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Linq;

namespace DeviceDataSet
{
    public class CArchive
    {
        /// <summary>
        /// Settings XML that LoadSettings parses when the settings file does not exist. Its root
        /// name and first attribute must still match the CSettings SettingType and ID, or that load
        /// returns false.
        /// </summary>
        private static string defaultXMLSettings_ini = "<SYSTEM ID='IPSCOM'>\r\n  <SETs ID='TCP'>\r\n  </SETs>\r\n  <SETs ID='TCPLAST'>\r\n  </SETs>\r\n  <SETs ID='TCPTIMEOUTS'>\r\n    <STR ID='timeouts' V='1;1000;1000' />\r\n  </SETs>\r\n  <SETs ID='USB' />\r\n  <SETs ID='TOOLCONFIG'>\r\n    <STR ID='M7679' V='toolStripBECOvHMI;toolStripReclose;toolStripSeparator9;toolStripRelay;toolStripSeparator10;toolStripSetpoint;toolStripSeparator11;toolStripMap;toolStripSeparator8;toolStripEmail;' />\r\n  </SETs>\r\n</SYSTEM>";
        /// <summary>
        /// Password for settings, SPF, generic object, trigger and role files, passed to
        /// CreateEncryptWriter/CreateDecryptReader. Each call reads the field at call time, so
        /// setting SettingFilePassWord changes the key for every later read and write.
        /// </summary>
        private static string m_SettingPassWord = "KEY_HERE";
        /// <summary>
        /// Password used only by LoadSetpointsSet when it decrypts a setpoint database file;
        /// replaced through SetpointFilePassWord.
        /// </summary>
        private static string m_SetpointPassWord = "KEY_HERE";
        /// <summary>
        /// Callback types that let callers plug their own parse or write step into
        /// ParseXMLFromFile, WriteXmlFile, InputObjects and OutputObjects.
        /// </summary>
        public delegate bool Delegate_ParseXMLDocument(XmlDocument document);
        public delegate bool Delegate_ParseXMLNode(XmlNode node);
        public delegate bool Delegate_WriteXMLFile(XmlWriter writer);
        /// <summary>
        /// Fallback for InputObjects when it meets an element name it does not handle. If this is
        /// null or returns false, InputObjects stops at that node and reports failure.
        /// </summary>
        public static Delegate_ParseXMLNode ParseObjectsFromNode = null;
        /// <summary>
        /// Called by OutputObjects for a collection entry whose type it cannot write itself. The
        /// callback receives only the writer, not the entry or its key.
        /// </summary>
        public static Delegate_WriteXMLFile WriteObjectsToFile = null;
        /// <summary>
        /// SPF header entries. readInAllPoints replaces this with the PRi section of a file it
        /// reads. writeOutAllPoints writes entries 0 to 6 of it when it is not null, after stamping
        /// entry 4 with the current time.
        /// </summary>
        public static Informations getinfo;
        /**************** For .prf file read/write ********************/
        private static Setpoint.CSetpointsSet RefSpSet = null;

        /// <summary>
        /// Name of the S entry that holds the last six characters of FIRMVER. Whether an SPF
        /// already contains this entry is how both Prepare*SPF_ForSending methods decide between
        /// returning the file as is and rewriting it.
        /// </summary>
        private static string FirmBotVerNodeName = "FIRMWARE BOT VER";
		/// <summary>
		/// Setpoint IDs containing any of these substrings get no value entry in writeOutAllPoints.
		/// The match is Contains, so any longer ID that includes one of them is also left out.
		/// </summary>
		private static string[] doNotWrite = new string[] { "EditProfile", "ENABLEEDITPROFILE", "USER ACCESS CFG", "Factory Commands"};
		/// <summary>
		/// Profile name IDs. An ID containing one of these is written with its first seven
		/// characters as the name and the text after the eighth character as the value.
		/// </summary>
		private static string[] profileNames = new string[] { "P1_NAME", "P2_NAME", "P3_NAME", "P4_NAME", "P5_NAME", "P6_NAME", "P7_NAME", "P8_NAME" };

        /// <summary>
        /// Names that PrepareSPF_ForSending drops, and that PrepareNamePlateSPF_ForSending never
        /// copies, when config mode is off. The match is Contains, so "COM1 BAUD" also removes any
        /// longer name that includes it.
        /// </summary>
        private static string[] doNotWriteEthernet = new string[] { "COM1 ENABLE", "COM1 BAUD", "COM1 PARITY", "COM1 STOP BITS", "COM1 PROTOCOL", "COM1 TX DELAY", "COM1 SYNC TIME", "COM1 TYPE", "COM2 ENABLE",
		"COM2 BAUD", "COM2 PARITY", "COM2 STOP BITS", "COM2 PROTOCOL", "COM2 TX DELAY", "COM2 SYNC TIME", "COM2 TYPE", "SNTP SERVER IP", "RADIUS SERVER IP",
		"RADIUS ENABLE", "STATIC IP ADDRESS", "STATIC IP ADDRESS.H",
		"NET MASK ADDRESS", "NET MASK ADDRESS.H",
		"GATEWAY ADDRESS", "GATEWAY ADDRESS.H", "ETH DHCP MODE",
		"STATIC IP ADDRESS2", "STATIC IP ADDRESS2.H",
		"NET MASK ADDRESS2", "NET MASK ADDRESS2.H",
		"GATEWAY ADDRESS2", "GATEWAY ADDRESS2.H", "ETH DHCP MODE2", "ETH SWITCH CFG", "ETH AUTONEG", "SNTP ENABLE",
		"MODBUS IP PORT", "MODBUS ADDRESS", "DNP ADDRESS", "DNP IP PORT", "TCP KEEPALIVE", "FXFER IP PORT", "IEC60870 IP PORT", "IEC60870 ADDRESS"};


		/// <summary>
		/// Pickup setpoints that writeOutAllPoints leaves out when SEFenable is false. The match is
		/// Contains on the setpoint ID.
		/// </summary>
		private static string[] SkipSEF = new string[] { "CLDLD.50GS.PU", "CLDLD.51GS.PU", "HLT.50GS.PU", "HLT.51GS.PU", "HICURLO.GS.PU", "50BF.GSPU" };
		/// <summary>
		/// Counterpart of SkipSEF: these ground pickups are left out when SEFenable is true.
		/// </summary>
		private static string[] SkipGround = new string[] { "CLDLD.50G.PU", "CLDLD.51G.PU", "HLT.50G.PU", "HLT.51G.PU", "HICURLO.GND.PU", "50BF.GNDPU" };

        /// <summary>
        /// With SEF disabled, writeOutAllPoints skips every group whose ID contains one of these,
        /// without looking at its setpoints.
        /// </summary>
        private static string[] SkipFunctionSEF = new string[] { "50GS", "51GS", "67GS" };
        /// <summary>
        /// With SEF enabled, groups whose ID ends with one of these are skipped. EndsWith is used
        /// here, so a group "P1.50G" matches while "P1.50GS" does not.
        /// </summary>
        private static string[] SkipFunctionGround = new string[] { "50G", "51G", "67G" };

        /// <summary>
        /// These special setpoints should replicate to MX config registers
        /// </summary>
        private static string[] MXWritetoFileStr = new string[] { "ETH Hardware" };

		/// <summary>
		/// After OpenSPFile loads a setpoint whose ID is a key here, it copies the setpoint's
		/// 32-bit value into the SYSTEM setpoint named by the mapped value. The SYSTEM lookup is
		/// not null-checked, so the mapped name must exist there.
		/// </summary>
		private static Dictionary<string, string> MappedSetpoints = new Dictionary<string, string>() { { "Nom Frequency", "NOMFREQ" }, { "CT Rating", "CTSECOND" } };

		/// <summary>
		/// Set by GetSetpointFromNode after it parses a size-2 setpoint. The next parsed setpoint
		/// then takes the upper 16 bits of that 32-bit default instead of its own DFLT.
		/// </summary>
		private static bool lastReg_double = false;
		/// <summary>
		/// Full 32-bit default of the last size-2 setpoint, kept for the following
		/// GetSetpointFromNode call.
		/// </summary>
		private static int lastValue = 0;

		/// <summary>
		/// Pickup IDs that setF50DefTimeRefRange leaves without a definite-time reference even
		/// though they end with .PU.
		/// </summary>
		private static string[] SkipHCLRange = new string[] { "CLDLD.HCL.PU" };

		/// <summary>
		/// Replaces the key used by every later settings, SPF, object, trigger and role file read
		/// or write.
		/// </summary>
		public static string SettingFilePassWord
		{
			get
			{
				return m_SettingPassWord;
			}
			set
			{
				m_SettingPassWord = value;
			}
		}

		/// <summary>
		/// Replaces the key used by later LoadSetpointsSet calls only.
		/// </summary>
		public static string SetpointFilePassWord
		{
			get
			{
				return m_SetpointPassWord;
			}
			set
			{
				m_SetpointPassWord = value;
			}
		}
	
		/// <summary>
		///	Loads Xml Document referenced by its file name.
		/// </summary>
		/// <param name="fileName">Name of Xml file to be loaded. This file must not contain encrypted password</param>
		/// <param name="parseMethod">Parsing method to extract information from loaded xml document.</param>
		/// <returns></returns>
		public static bool ParseXMLFromFile(string fileName, Delegate_ParseXMLDocument parseMethod)
		{
			// LoadXMLFromFile parses the file as plain XML with no decryption. An encrypted file
			// therefore fails while parsing, and the exception reaches the caller. The delegate's
			// result is returned unchanged.
			XmlDocument doc = LoadXMLFromFile(fileName);
			return parseMethod(doc);
		}

		public static bool WriteXmlFile(string fileName, string password, Delegate_WriteXMLFile writeMethod)
		{
			// The delegate writes the whole document. The writer is then closed before fs, so the
			// CryptoStream under it finishes its last block first. Any exception, from the
			// delegate or from file I/O, becomes false.
			try
			{
				FileStream fs = null;
				// fs is assigned only when the password is long enough to encrypt. Otherwise the
				// XmlTextWriter owns the file itself and fs stays null.
				XmlWriter writer = CreateEncryptWriter(fileName, password, ref fs);
				bool ret = writeMethod(writer);
				writer.Flush();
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
		/// Load xml document from file
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static XmlDocument LoadXMLFromFile(string filename)
		{
			XmlDocument doc = null;

			XmlReaderSettings rset = new XmlReaderSettings();
			// Comments are dropped while reading, so parse delegates never see comment nodes.
			rset.IgnoreComments = true;
			using (XmlReader reader = XmlReader.Create(filename, rset))
			{
				doc = new XmlDocument();
				doc.Load(reader);
			}
			return doc;
		}

		#region Load from string

		/// <summary>
		/// Load setpoints into Setpoints collection
		/// </summary>
		/// <param name="spsSet">Setpoints Set to populate</param>
		/// <param name="xmlSetpointsSet">setpoints xml data</param>
		/// <returns>false on error</returns>
		public static bool LoadSetpointsSetFromString(Setpoint.CSetpointsSet spsSet, string xmlSetpointsSet)
		{
			bool loaded = false;
			try
			{
				XmlReaderSettings rset = new XmlReaderSettings();
				rset.IgnoreComments = true;
				// Comments are skipped while reading. Only XmlException is caught here;
				// LoadSetpointDatabase catches its own errors and reports them through its return
				// value.
				using (XmlReader reader = XmlReader.Create(new StringReader(xmlSetpointsSet), rset))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(reader);

					loaded = LoadSetpointDatabase(doc, spsSet);
				}
			}
			catch(XmlException ex)
			{

				CMessages.ShowDebugErrorMessage("Error laod XML - " + ex.Message);
				return false;
			}
			return loaded;
		}



		/// <summary>
		/// Load enums into Enums collection
		/// </summary>
		/// <param name="set">Enums Set to populate</param>
		/// <param name="xml">enums xml data</param>
		/// <returns>false on error</returns>
		public static bool LoadEnumsFromString(CEnumsSet set, string xml)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);

				// Each SS element under SETPOINTS/ENUMS becomes one entry keyed by its ID, holding
				// the ID attributes of its STR children in document order. For example, an SS with
				// ID "X" whose STR children have IDs "Off" and "On" adds X -> {Off, On}.
				XmlNodeList sspNodes = doc.SelectNodes("/SETPOINTS/ENUMS/SS");

				if (sspNodes != null)
				{
					foreach (XmlNode sspNode in sspNodes)
					{
						string ssp_id = sspNode.Attributes["ID"].Value;
						XmlNodeList valsString = sspNode.SelectNodes("STR");

						// SS elements with no STR children are not added at all, rather than added
						// as empty lists.
						if (valsString != null && valsString.Count > 0)
						{
							string[] setpointParams = new string[valsString.Count];

							for (int i = 0; i < setpointParams.Length; i++)
							{
								setpointParams[i] = valsString[i].Attributes["ID"].Value;
							}

							set.Add(ssp_id, setpointParams);
						}
					}
				}
			}
			catch (XmlException)
			{
				return false;
			}
			return true;
		}


		/// <summary>
		/// Load Tables of setpoints into Setpoints collection
		/// </summary>
		/// <param name="spsSet">Setpoints Set to populate</param>
		/// <param name="xmlSetpointsSet">setpoints xml data</param>
		/// <returns>false on error</returns>
		public static bool LoadTableFromString(Setpoint.CSetpointsSet spsSet, string xmlSetpointsSet)
		{			
			try
			{
				XmlReaderSettings rset = new XmlReaderSettings();
				rset.IgnoreComments = true;
                using (XmlReader reader = XmlReader.Create(new StringReader(xmlSetpointsSet), rset))
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(reader);
						// Whatever LoadTableDatabase returns, this method returns true once the
						// text parses as XML.
						LoadTableDatabase(doc, spsSet);
					}
				}
			catch(XmlException)
			{
				return false;
			}
			return true;
		}


		/// <summary>
		/// Load curve coardinates from Xml file into one CurveDatas instance
		/// </summary>
		/// <param name="curveset">CurveDatas collection to populate</param>
		/// <param name="CurveXml">curve xml data</param>
		/// <returns>false on error</returns>
		public static bool LoadCurveFromFile(CurveDataset curveset, string CurveXml)
		{
			try
			{
				XmlReaderSettings rset = new XmlReaderSettings();
				rset.IgnoreComments = true;
				using (XmlReader reader = XmlReader.Create(new StringReader(CurveXml), rset))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(reader);
					// As with tables, only a parse error of the XML text gives false; the result
					// of LoadCurveDatabase does not change the return value.
					LoadCurveDatabase(doc, curveset);
				}
			}
			catch(XmlException)
			{
				return false;
			}
			return true;
		}
		#endregion //Load from String

		#region Load routines
		/// <summary>
		/// Load setpoints into Setpoints collection
		/// </summary>
		/// <param name="spsSet">Setpoints Set to populate</param>
		/// <param name="fileName">file to read from</param>
		/// <returns>false on error</returns>
		public static bool LoadSetpointsSet(Setpoint.CSetpointsSet spsSet, string fileName)
		{
			bool ret = false;
			FileStream fs = null;
			XmlDocument doc = new XmlDocument();
			// Decrypts with the setpoint-file password, unlike most other readers here, which use
			// the settings password.
			XmlReader reader = CreateDecryptReader(fileName, m_SetpointPassWord, ref fs);

			try
			{
				// A wrong password or a damaged file surfaces as a parse failure, and the method
				// returns false.
				doc.Load(reader);
			}
			catch
			{
				return false;
			}

			try
			{
				ret = LoadSetpointDatabase(doc, spsSet);
				// The XML reader sits on the crypto stream, which sits on fs, so the reader is
				// closed before the file stream.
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
			return ret;
		}

		/// <summary>
		/// Save CSettings collectin to a file.
		/// </summary>
		/// <param name="fileName">File to save to.</param>
		/// <param name="settings">CSettings collection.</param>
		/// <returns>False if failed.</returns>
		public static bool SaveSettings(string fileName, CSettings settings)
		{
			try
			{
                FileStream fs = null;
                // Settings files are encrypted with the settings password. OutputSettings writes a
                // root element named by SettingType, one SETs element per group and one STR
                // element per value.
                XmlWriter writer = CreateEncryptWriter(fileName, m_SettingPassWord, ref fs);

                OutputSettings(writer, settings);
				writer.Flush();
				writer.Close();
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
		/// Load CSettings collection from a file
		/// </summary>
		/// <param name="fileName">File to load from.</param>
		/// <param name="settings">CSettings collection.</param>
		/// <returns>False if failed.</returns>
		public static bool LoadSettings(string fileName, CSettings settings)
		{
			try
			{
				// When no settings file exists, the built-in defaultXMLSettings_ini document is
				// parsed instead, under the same identity checks. A missing file therefore still
				// yields the groups defined in that text.
				if (File.Exists(fileName))
				{
					// load xml
					FileStream fs = null;
					XmlReader reader = CreateDecryptReader(fileName, m_SettingPassWord, ref fs);

					XmlDocument doc = new XmlDocument();
					doc.Load(reader);

					XmlElement el = doc.DocumentElement;
					// The root element name must equal settings.SettingType and its first
					// attribute must equal settings.ID. A mismatch returns false before any value
					// is read, so a file written for another settings object is rejected.
					if (el.Name.Trim() != settings.SettingType)
					{
						return false;
					}
					if (el.Attributes[0].Value.Trim() != settings.ID)
					{
						return false;
					}
					// Each child element becomes one group; InputSettings handles the FIRMVER,
					// FIRMWARE BOT VER and TOOLCONFIG special cases.
					InputSettings(el.ChildNodes, settings);
					reader.Close();
					if (fs != null)
					{
						fs.Close();
						fs = null;
					}
				}
				else
				{
					// The default text is plain XML, so no decryption and no file stream are
					// involved on this path.
					using (XmlReader reader = XmlReader.Create(new StringReader(defaultXMLSettings_ini)))
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(reader);

						XmlElement el = doc.DocumentElement;
						if (el.Name.Trim() != settings.SettingType)
						{
							return false;
						}
						if (el.Attributes[0].Value.Trim() != settings.ID)
						{
							return false;
						}
						InputSettings(el.ChildNodes, settings);
						reader.Close();
					}
				}
			}
			catch 
			{
				// Any exception on either path, including decrypt or parse errors, turns into
				// false.
				return false;
			}
			return true;
		}
		#endregion //Load routines

		#region Convert Xml Document to collection
		/// <summary>
		/// Load Setpoints collection from xmldocument
		/// </summary>
		/// <param name="doc">xmldocument</param>
		/// <param name="spsSet">Setpoints collection</param>
		/// <returns>false on error</returns>
		protected static bool LoadSetpointDatabase(XmlDocument doc, CSetpointsSet spsSet)
		{
			// Fills spsSet from SETPOINTS/SPs in document order, linking neighbours and assigning
			// zero-based registers, then wires range references. It returns false if the root is
			// not SETPOINTS, if there is no SETTING element, or on any exception. In those cases
			// spsSet can already hold part of the result, for example a fresh NamePlateSps.
			try
			{
				String key;
				XmlElement el = doc.DocumentElement;
				if (el.Name != "SETPOINTS")
				{
					return false;
				}
				// RefSpSet is replaced on every call, so references from an earlier load are
				// dropped. It gathers the referencing setpoints under keys "group/refID" for
				// setRefRangeHandlers.
				RefSpSet = new CSetpointsSet();
				RefSpSet.ID = "RefRangeSps";
				// create namplate sp collection
				spsSet.NamePlateSps = new CSetpoints((string)null);
				spsSet.NamePlateSps.ID = "NAMEPLATE_SPS";

                // The absolute XPath searches from the document root. A missing SETTING section
                // ends the load before any setpoint is read.
                XmlNode settingNode = el.SelectSingleNode("/SETPOINTS/SETTING");
				if (settingNode != null)
				{
					InputSettings(settingNode.ChildNodes, spsSet.Settings);
				}
				else return false;//Settings could not be loaded so need not process other parameters

				// The root must carry an ID attribute; without it the exception path returns
				// false.
				spsSet.ID = el.Attributes["ID"].Value.Trim();
				XmlNodeList SPsNode = el.SelectNodes("/SETPOINTS/SPs");
				foreach (XmlNode node in SPsNode)
				{
					// Each SPs element becomes one CSetpoints group keyed by its trimmed ID and
					// parented to spsSet.
					key = node.Attributes["ID"].Value.Trim();
					CSetpoints sps = spsSet.Add(key , new CSetpoints(key));
					sps.Parent = spsSet;
					// to keep the correct order, we need to parse the setpoints sequential 
					CSetpoint lastsp = null;
					foreach (XmlNode node2 in node.SelectNodes("SP"))
					{
						// GetSetpointFromNode keeps state between calls (lastReg_double). The
						// sequential order here therefore also decides which setpoint receives the
						// upper half of a 32-bit default.
						CSetpoint sp = GetSetpointFromNode(node2);
						sps.Add(sp.ID , sp);
						int reg;
						// REG in the file is one-based and stored zero-based: REG '101' gives
						// Register 100. A non-numeric or empty REG gives 0 and logs a console
						// note; the neighbour rule below may then replace that 0.
						if (Int32.TryParse(node2.Attributes["REG"].Value, out reg))
							sp.Register = reg-1;
						else
						{
							sp.Register = 0;
							Console.WriteLine("Bad reg num for " + sp.ID);
						}
						if (lastsp != null)
						{
							// A register of 0 that follows a nonzero one becomes the previous
							// register plus one: an empty REG after register 100 gives 101. The
							// rule applies to every resulting 0, whatever its source. A 0 after
							// another 0 stays 0.
							lastsp.Next = sp;
							// if the sp doesn't have register id, increment from previous one 
							if (sp.Register == 0 && lastsp.Register != 0)
								sp.Register = lastsp.Register + 1;
						}
						sp.Previous = lastsp;
						lastsp = sp;
						sp.Parent = sps;
						// handle referencing ranges
						if (sp.Table != "" && sp.Ref != "" && sp.Table.EndsWith("RANGE"))
						{
							// Only setpoints whose TABLE ends in RANGE and that name a REF are
							// collected. Group "G1" with REF "R" gives the key "G1/R", and each
							// member is stored under "G1/ownID", so several setpoints of one group
							// can share a key.
							String key2 = sps.ID + '/' + sp.Ref;
							if (RefSpSet[key2] == null)
							{
								RefSpSet.Add(key2, new CSetpoints(key2));
							}
							RefSpSet[key2].Add(sps.ID + '/' + sp.ID , sp);
						}
						// check and save namplate setpoints
						if ((sp.Retain & CSetpoint.RETAIN_MASK_NAMEPLATE) != 0)
						{
							// Nameplate setpoints are picked by the RETAIN bit mask. The first
							// setpoint seen with a given ID wins, so a duplicate ID in a later
							// group is not added.
							if (spsSet.NamePlateSps[sp.ID] == null)
							{
								spsSet.NamePlateSps.Add(sp.ID , sp);
							}
						}
					}
				}
				// Handlers are wired only after every group exists, because a reference can point
				// into SYSTEM, FACTORY or a later group. The special handlers run second and can
				// overwrite the RefSps set by the generic pass.
				setRefRangeHandlers(spsSet);
				setSpecialRefRangeHandlers(spsSet);
			}
			catch(Exception ex)
			{
				// Any exception, such as a missing ID, TYPE, INC or REG attribute on an SP, is
				// shown as a debug message and turns into false.
				CMessages.ShowDebugErrorMessage("XML parse error - " + ex.Message);
				return false;
			}
			return true;

        }


        /// <summary>
		///  Handle special referenced ranges
		///  Delta AnaOut Ranges
		///  Definite Time ranges 
		/// </summary>
		/// <param name="spsSet">The Setpoints set.</param>
		private static void setSpecialRefRangeHandlers(CSetpointsSet spsSet)
		{
			// hanlde anabox out settings delta ranges
			CSetpoints analogOut_sps = spsSet["ANALOGOUT"];
			// Without an ANALOGOUT group the analog handlers are skipped, but the definite-time
			// wiring below still runs.
			if (analogOut_sps != null)
			{
				// recreate RefSps collections for each output
				setAnaOutRefSps("ANOUT1.1", analogOut_sps);
				// The four outputs are set up the same way. Each needs its .MIN, .MAX and .MAP
				// setpoints, because a missing one ends in an exception that fails the whole load.
				setAnaOutRefSps("ANOUT1.2", analogOut_sps);
				setAnaOutRefSps("ANOUT2.1", analogOut_sps);
				setAnaOutRefSps("ANOUT2.2", analogOut_sps);
			}

			setF50DefTimeRefRange(spsSet);
		}


        /// <summary>
        ///  Sets the special ana out ref range.
        /// </summary>
        /// <param name="id">Analog output id.</param>
        /// <param name="anaOutSps">Analog output setpoints.</param>
        private static void setAnaOutRefSps(string id, CSetpoints anaOutSps)
		{
			// The MAP setpoint gets a two-entry collection holding its MIN and MAX siblings under
			// "MIN" and "MAX". anaOutRangeUpdate uses the collection's ID "METER" to find the
			// set's METER group.
			CSetpoints range_Sps = new CSetpoints("METER");
			range_Sps.Add("MIN", anaOutSps[id + ".MIN"]);
			range_Sps.Add("MAX", anaOutSps[id + ".MAX"]);
			anaOutSps[id + ".MAP"].RefSps = range_Sps;
			// MIN and MAX get anaOutRangeUpdate as their custom delegate, so their range is
			// recomputed from the METER setpoint that MAP selects.
			anaOutSps[id + ".MIN"].CustomRefRangeDelegate = anaOutRangeUpdate; 
			anaOutSps[id + ".MAX"].CustomRefRangeDelegate = anaOutRangeUpdate;
			// Applies the current MAP value once at load, so MIN and MAX start with the range that
			// matches it.
			anaOutSps[id + ".MAP"].updateReferencedSetpointsRange(range_Sps);
		}


        /// <summary>
        /// Updates the range of an analog output MIN/MAX setpoint from the setpoint
        /// whose register matches the referenced setpoint's value.
        /// </summary>
        /// <param name="sender">setpoint</param>
        /// <param name="refSp">Reference Setpoint</param>
        /// <returns> succeeded (false/true) </returns>
        private static bool anaOutRangeUpdate(CSetpoint sender, CSetpoint refSp)
		{
			// refSp is the MAP setpoint. Its value v selects the METER setpoint at zero-based
			// register v-1, so MAP = 5 picks register 4, and the sender (MIN or MAX) copies that
			// setpoint's range. It returns false when MAP has no grandparent set or the set has no
			// METER group.
			bool succeeded = false;
			if (refSp.Parent != null && refSp.Parent.Parent != null && refSp.Parent.Parent[refSp.RefSps.ID] != null)
			{
				CSetpoint refSp2 = refSp.Parent.Parent[refSp.RefSps.ID].findSetpointByReg(refSp.Value - 1);
				sender.CloneRange(refSp2, true);
				succeeded = true;
			}
			return succeeded;
		}


		/// <summary>
		/// Sets all Range referenced Handlers
		/// </summary>
		/// <param name="spsSet">The Setpoints set.</param>
		private static void setRefRangeHandlers(CSetpointsSet spsSet)
		{
			try
			{
				// Each RefSpSet entry has ID "group/refID" and holds every setpoint of that group
				// that references refID. The referenced setpoint is searched for first in SYSTEM,
				// then in FACTORY, and only then in the referencing group itself.
				foreach (CSetpoints sps in RefSpSet)
				{
					bool setHandler = false;
					string[] strSplit = sps.ID.Split('/');
					CSetpoint individualSp = null;

					foreach (string collectionId in new string[] { "SYSTEM", "FACTORY" })
					{
						// A SYSTEM or FACTORY setpoint can be referenced from many groups, so
						// their entries are merged into its RefSps with addAll instead of
						// replacing it.
						if (spsSet[collectionId] != null && spsSet[collectionId][strSplit[1]] != null)
						{
							individualSp = spsSet[collectionId][strSplit[1]];
							if (individualSp.RefSps != null)
							{
								individualSp.RefSps.addAll(sps);
							}
							else
							{
								individualSp.RefSps = sps;
							}
							setHandler = true;
							break;
						}
					}

					// Fallback to the group of the first referencing setpoint. Each group has its
					// own RefSpSet key for a given refID, so a plain assignment is used here.
					if (!setHandler && sps[0].Parent[strSplit[1]] != null)
					{
						individualSp = sps[0].Parent[strSplit[1]];
						individualSp.RefSps = sps;
						setHandler = true;
					}

					if (setHandler)
					{
						// Called once per reference collection, right after wiring, with the same
						// collection that was just attached.
						individualSp.updateReferencedSetpointsRange(sps);
					}
					else
					{
						// An unresolved reference is reported, and the loop moves on to the next
						// one.
						CMessages.ShowDebugErrorMessage("Reference setpoint was not found. Ref ID - " + sps.ID);
					}

				}
			}
			catch
			{
				// An exception stops the remaining references at once. LoadSetpointDatabase still
				// goes on and returns true.
				CMessages.ShowDebugErrorMessage("Error to set reference ranges!");
			}
		}


		/// <summary>
		///  Sets the F50 definite time ref range.
		/// </summary>
		protected static void setF50DefTimeRefRange(CSetpointsSet spSet)
		{
			// For every profile P1. to Pn (n = ContextStaticVaris.MaxProfilesCount) and each
			// listed function group, each pickup is paired with the definite-time setpoint after
			// it. That is the next setpoint, or the one two places on for 67 groups.
			for (int i = 0; i < ContextStaticVaris.MaxProfilesCount; i++)
			{
				string prefix = string.Format("P{0}.", i + 1);
				foreach (string function in new string[]{"50" , "50QDT", "50N", "67P", "67Q", "67N", "HLT", "CLDLD"} )
				{
					CSetpoints sps = spSet[prefix + function];
					if (sps != null)
					{
						for (int j = 0; j < sps.Count; j++)
						{   
							// A qualifying pickup ends with .PU and has neither 51 nor 50G in its
							// ID. An ID such as "P1.50.PU" qualifies; "P1.51.PU" and "P1.50G.PU"
							// do not.
							if ((!(sps[j].ID.Contains("51") || (sps[j].ID.Contains("50G")))) && sps[j].ID.EndsWith(".PU"))
                            {   
                                // IDs listed in SkipHCLRange are left unpaired even though they
                                // pass the test above.
                                if(!SkipHCLRange.Any(hcl => sps[j].ID.Equals(hcl)))
                                {
                                    // In 67 groups one setpoint sits between the pickup and its
                                    // definite time, hence j+2. If that index runs past the group,
                                    // an exception follows and the surrounding setpoint load
                                    // returns false.
                                    int defTimeIndx = function.StartsWith("67") ? j + 2 : j + 1;
                                    CSetpoint defTime_sp = sps[defTimeIndx];
                                    if (defTime_sp.ID.EndsWith(".DEFTM"))
                                    {
                                        CSetpoints ref_sps = new CSetpoints("DEFTIME");
                                        // RefRangeSp keeps a clone holding the definite-time
                                        // setpoint's original range; defTimeRangeUpdate restores
                                        // its Max when the pickup is not above the limit.
                                        defTime_sp.RefRangeSp = defTime_sp.Clone();
                                        ref_sps.Add("PU", defTime_sp);
                                        // The pickup now references a one-entry collection holding
                                        // the definite-time setpoint under the key "PU".
                                        sps[j].RefSps = ref_sps;
                                        defTime_sp.CustomRefRangeDelegate = defTimeRangeUpdate;
                                        // Moves past the paired entry. For most groups this skips
                                        // the definite-time setpoint. For 67 groups it skips the
                                        // setpoint in between; the definite-time one is then
                                        // visited but does not end in .PU.
                                        j++;
                                    }
                                }
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Updates the Definite time Range
		/// for 5A CTs, the definite time range depends on the pickup value
		/// </summary>
		/// <param name="sender">Setpoint </param>
		/// <param name="refSp">Reference Setpoint</param>
		/// <returns>result succeeded</returns>
		private static bool defTimeRangeUpdate(CSetpoint sender, CSetpoint refSp)
		{
			// Works only when ContextStaticVaris.phctrat is 1, the index the SOE writer names
			// "5A". For other values the range is unchanged and true is returned.
			bool succeeded = true;
			try
			{
				if (ContextStaticVaris.phctrat == 1)
				{
					// Above the CT5A pickup limit, Max becomes sender.Scale: 100 for a setpoint
					// with two decimals and no SCA. At or below the limit, the original Max from
					// the RefRangeSp clone returns. ValidateValue then runs against the new range.
					sender.Max = refSp.RealValue > CDataSet.DataSet.Device.PickUpLimit_CT5A ? sender.Scale : sender.RefRangeSp.Max;
					sender.ValidateValue();
				}
			}
			catch
			{
				succeeded = false;
			}
			return succeeded;
		}


		/// <summary>
		/// Load Setpoints Table from xmldocument
		/// </summary>
		/// <param name="doc">xmldocument</param>
		/// <param name="spsSet">Setpoints collection</param>
		/// <returns>false on error</returns>
		protected static bool LoadTableDatabase(XmlDocument doc, CSetpointsSet spsSet)
		{
			// Unlike LoadSetpointDatabase, this walks child nodes directly, reads attributes by
			// position rather than name, and handles only the first TABLES element. It returns
			// true once that element is done, and false if there is none.
			try
			{
				String key;
				XmlElement el = doc.DocumentElement;
				if (el.Name != "SETPOINTS")
				{
					return false;
				}

				// Attributes are positional: the root's first attribute is taken as the set ID.
				spsSet.ID = el.Attributes[0].Value.Trim();
				foreach (XmlNode node in el.ChildNodes)
				{
					if (node.NodeType != XmlNodeType.Comment && node.Name == "TABLES")
					{
						foreach (XmlNode node2 in node.ChildNodes)
						{
							if (node2.NodeType != XmlNodeType.Comment && node2.Name == "SPs")
							{
								key = node2.Attributes[0].Value.Trim();
								CSetpoints sps = spsSet.Add(key , new CSetpoints(key));
								sps.Parent = spsSet;
								// to keep the correct order, we need to parse the setpoints sequential 
								CSetpoint lastsp = null;
								// Every child node of SPs is treated as a setpoint. When the
								// document comes from LoadTableFromString, comments were already
								// removed while reading.
								foreach (XmlNode node3 in node2.ChildNodes)
								{
									CSetpoint sp = GetSetpointFromNode(node3);
									sps.Add(sp.ID , sp);
									if (lastsp != null)
									{
										lastsp.Next = sp;
										// The third attribute is the register. The first setpoint
										// must have a number, while later ones with an empty value
										// follow on from their predecessor: values "11", "", ""
										// give registers 10, 11, 12. A non-numeric value throws,
										// and the method returns false.
										sp.Register = node3.Attributes[2].Value.Length < 1 ? lastsp.Register + 1 : int.Parse(node3.Attributes[2].Value) - 1;
									}
									else
									{
										sp.Register = (int.Parse(node3.Attributes[2].Value)) - 1;
									}
									sp.Previous = lastsp;
									lastsp = sp;
								}
							}
						}
						return true;
					}
				}
				return false;

            }
            catch
			{
				return false;
			}
		}


		protected static bool LoadCurveDatabase(XmlDocument doc, CurveDataset Curveset)
		{
			try
			{
				String key, key1;
				// Numbers are read with '.' as the decimal separator whatever the current culture,
				// so "0.0515" parses the same on every system.
				NumberFormatInfo nfi = new NumberFormatInfo();
				nfi.NumberDecimalSeparator = ".";
				XmlElement el = doc.DocumentElement;
				if (el.Name != "CURVES")
				{
					return false;
				}
				// to keep the correct order, we need to parse the setpoints sequential 
				foreach (XmlNode node in el.ChildNodes)
				{
					if (node.NodeType != XmlNodeType.Comment && node.Name == "CUR")
					{
						key = node.Attributes[0].Value.Trim();
						// Each CUR element is stored under "Curve_" plus its second attribute:
						// second attribute "3" gives "Curve_3". The first attribute becomes the
						// collection's ID.
						key1 = "Curve_" + node.Attributes[1].Value.Trim();
						CurveDatas curvedatas = Curveset.Add(key1 , new CurveDatas());
						curvedatas.ID = key;
						curvedatas.curveValue = key1;
						// Curve numbers below 18 hold the formula constants A, p and B from
						// attributes 0 to 2. Numbers 18 and up hold current/time points, read by
						// GetcurvefromNode. A non-numeric curve number throws, and the method
						// returns false.
						if(Convert.ToInt16(node.Attributes[1].Value.Trim()) < 18)
						{
							foreach (XmlNode node3 in node.ChildNodes)
							{
								if (node3.NodeType != XmlNodeType.Comment)
								{
									// The A value string doubles as the key of each point.
									key = node3.Attributes[0].Value;
									CurveData curvedata = curvedatas.Add(key , new CurveData());
									curvedata.A = Convert.ToDouble(node3.Attributes[0].Value, nfi);
									curvedata.p = Convert.ToDouble(node3.Attributes[1].Value, nfi);
									curvedata.B = Convert.ToDouble(node3.Attributes[2].Value, nfi);
								}
							}
						}
						else
						{
							foreach (XmlNode node3 in node.ChildNodes)
							{
								if (node3.NodeType != XmlNodeType.Comment)
								{
									key = node3.Attributes[0].Value;
									CurveData curvedata = curvedatas.Add(key , new CurveData());
									GetcurvefromNode(curvedata, node3, nfi);
								}
							}
						}
					}
				}

			}
			catch
			{
				return false;
			}

			return true;
		}

		protected static CSetpoint GetSetpointFromNode (XmlNode node)
		{
			// Builds one setpoint from an SP element and stores numbers as integers scaled by
			// 10^precision. ID, TYPE, SIZE, INC, SCA, MIN, MAX, DFLT, UNIT and CTRL must be
			// present; TABLE, REF, ACCESS and RETAIN may be absent. SIZE, INC, SCA, MIN, MAX and
			// DFLT may be empty, and then take the defaults below.
			String key = node.Attributes["ID"].Value;
			CSetpoint sp = new CSetpoint();
			sp.ID = key;
			sp.Type = node.Attributes["TYPE"].Value.Trim();
			sp.Size = (node.Attributes["SIZE"].Value == "" ? 1 : int.Parse(node.Attributes["SIZE"].Value));
            sp.Table = node.Attributes["TABLE"] != null ? node.Attributes["TABLE"].Value.Trim() : "";
			sp.Ref = node.Attributes["REF"] != null ? node.Attributes["REF"].Value.Trim() : "";

			// A REF ending in .RANGE with no TABLE may hold both values as "ref,table". For
			// example, REF "A,B.RANGE" gives Ref "A" and Table "B.RANGE", which then passes the
			// RANGE check in LoadSetpointDatabase.
			if (sp.Table == "" && sp.Ref != "")
            {
				if (sp.Ref.EndsWith(".RANGE"))
                {
					string[] refSplit = sp.Ref.Split(',');
					if (refSplit.Length > 1)
					{
						sp.Ref = refSplit[0];
						sp.Table = refSplit[1];
					}
				}
			}		

			// calculate minimum, maxium, scale and precision according to SIGNED and INCREMENT
			bool signed = (sp.Type == "SIGNED");
			string[] splits;
			if (node.Attributes["INC"].Value == "")
				splits = new string[] {"1"};
			else
				splits = node.Attributes["INC"].Value.Split('.');
			// Precision is the number of digits after the point in INC: "0.05" gives 2, while "1"
			// or an empty INC gives 0.
			if (splits.Length == 1)
				sp.Precision = 0;
			else
				sp.Precision = splits[1].Length;

			// SCA multiplies on top of the decimal shift. INC "0.01" with SCA "10" gives
			// multiplyer 10 and Scale 10 * 100 = 1000. An empty SCA gives multiplyer 1 and Scale
			// 10^precision.
			int multiplyer = (node.Attributes["SCA"].Value == "" ? 1 : int.Parse(node.Attributes["SCA"].Value));
			sp.Scale = ( node.Attributes["SCA"].Value == "" ? (int)Math.Pow(10, sp.Precision) : int.Parse(node.Attributes["SCA"].Value) * (int)Math.Pow(10, sp.Precision));
			// Increment in stored units: INC "0.05" at precision 2 becomes 5, and an empty INC
			// becomes 1.
			sp.Increment = (node.Attributes["INC"].Value == "" ? 1: strtoint(node.Attributes["INC"].Value, sp.Precision, signed));
			
			// Get Max Min value
			if (node.Attributes["MIN"].Value == "")
				if (signed)
					sp.Min = (sp.Size == 2 ? int.MinValue : Int16.MinValue);
				else
					sp.Min = 0;
			else
				sp.Min = strtoint(node.Attributes["MIN"].Value, sp.Precision, signed) * multiplyer;

			// An empty MIN falls back to 0 when unsigned, or to the Int16/Int32 minimum by SIZE
			// when signed; an empty MAX likewise falls back to UInt16/Int16/Int32 limits, so an
			// unsigned size-1 setpoint gets 65535. Given values are scaled and then multiplied by
			// SCA: MAX "10.5" with INC "0.1" and no SCA gives 105.
			if (node.Attributes["MAX"].Value == "")
				if (signed)
					sp.Max = (sp.Size == 2 ? int.MaxValue : Int16.MaxValue);
				else
					sp.Max = (sp.Size == 2 ? int.MaxValue : UInt16.MaxValue);
			else
				sp.Max = strtoint(node.Attributes["MAX"].Value, sp.Precision, signed) * multiplyer;

            // Init default value
            int defaultvalue = 0;
			// DFLT is scaled the same way. For a size-2 setpoint the 32-bit default is split
			// across two consecutive calls: this setpoint keeps the low 16 bits, and the next
			// parsed setpoint receives the high 16 bits, whatever its own DFLT says. A default of
			// 70000 (0x11170) gives 4464 here and 1 for the next.
			defaultvalue = strtoint(node.Attributes["DFLT"].Value, sp.Precision, signed)*multiplyer;
			if(lastReg_double)
			{
				defaultvalue = (lastValue>>16)&0xFFFF;
				lastReg_double = false;
			}
			else if(sp.Size == 2)
			{
				lastValue = defaultvalue;
				defaultvalue &= 0xFFFF;
				lastReg_double = true;
			}

			// InitValue receives the scaled, possibly split default. ACCESS and RETAIN below are
			// hexadecimal with their first two characters dropped, so "0x0040" gives 64. An empty
			// value gives 0, and a missing attribute leaves the property untouched.
			sp.InitValue(defaultvalue);

			// Pass unit
			sp.Unit = node.Attributes["UNIT"].Value.Trim();
			// Save controllable parameter string
			sp.Ctrl = node.Attributes["CTRL"].Value.Trim();
			// get value of access
			if (node.Attributes["ACCESS"] != null)
				sp.Access = (node.Attributes["ACCESS"].Value == "" ? 0 : UInt32.Parse(node.Attributes["ACCESS"].Value.Substring(2, node.Attributes["ACCESS"].Value.Length - 2), System.Globalization.NumberStyles.HexNumber));
			// get value of retain
			if (node.Attributes["RETAIN"] != null)
				sp.Retain = (String.IsNullOrEmpty(node.Attributes["RETAIN"].Value) ? 0 : UInt32.Parse(node.Attributes["RETAIN"].Value.Substring(2, node.Attributes["RETAIN"].Value.Length - 2), System.Globalization.NumberStyles.HexNumber));

			return sp;
		}


		protected static void GetcurvefromNode(CurveData curvedata, XmlNode node, NumberFormatInfo nfi)
		{
			// Points for curve numbers 18 and above: the first attribute is current and the second
			// is time, both read with the '.' separator passed in.
			curvedata.Current = Convert.ToDouble(node.Attributes[0].Value, nfi);
			curvedata.Time = Convert.ToDouble(node.Attributes[1].Value, nfi);
		}

		protected static int strtoint(string value, int precision, bool signed)
		{
			// Turns a decimal string into an integer scaled by 10^precision: "12.34" at precision
			// 2 gives 1234. The integer part is parsed as uint or int depending on signed, and an
			// unparseable integer part, including an empty string, counts as 0.
			int ret = 0;
			uint valueUInt = 0;
			int valueInt = 0;
			int value1st;
			int value2nd = 0;
			
			string[] splits = value.Split('.');
			if (!signed)
			{
				if(!UInt32.TryParse(splits[0],out valueUInt))
				{
					valueUInt = 0U;
				}		
				
				// An unsigned integer part at or above 2^31 is clamped to int.MaxValue, so
				// "4294967295" becomes 2147483647 before scaling.
				value1st = (int) (((valueUInt & 0x80000000) != 0) ? int.MaxValue : valueUInt);
			}
			else
			{
				if( !Int32.TryParse(splits[0], out valueInt ))
				{
					valueInt = 0;
				}
				value1st = valueInt;
			}

			// this is the decimal part
			if (splits.Length == 2)
				value2nd = Int32.Parse(splits[1]);
			// this is to calculate the integer part
			value1st = (int)(value1st * Math.Pow(10, precision));
			// this is to calculate the decimal part
			if (value2nd != 0)
				value2nd = (int)(value2nd * Math.Pow(10, precision - splits[1].Length));
			// The fraction takes the integer part's sign: "-1.5" at precision 2 is -100 - 50 =
			// -150. Fraction digits are shifted by 10^(precision - digits), so "0.5" at precision
			// 2 adds 50 and "0.125" adds 12 after truncation. A string with two points adds no
			// fraction at all.
			ret = value1st < 0 ? value1st - value2nd : value1st + value2nd;

			// this is to handle the corner case: if the default value is -0, it will lead the wrong result
			if (splits[0] != "" && value1st == 0 && splits[0][0] == '-')
				ret = -ret;

			// For "-0.5" the integer part parses as 0, so the sum is +50, and the sign check above
			// turns it into -50.
			return ret;
		}


		/// <summary>
		/// Create SPF file by given CSetpointsSet and READ_ONLY_SETTINGS 
		/// </summary>
		/// <param name="filename"> SPF file name</param>
		/// <param name="set"> CSetpointsSet which has all setpoints</param>
		/// <param name="settings"> READ_ONLY_SETTINGS</param>
		/// <param name="SEFenable"> SEF enable</param>
		public static bool writeOutAllPoints(string filename, CSetpointsSet set, CSettings settings, bool SEFenable)
		{
			// skipNextValue makes the setpoint after a size-2 setpoint produce no value entry, so
			// each 32-bit pair yields one S element under the first ID.
			bool skipNextValue = false;
			string profile;
			int value = 0;
			// sefValue is taken from NEUTOPCURR. It steers the high-current-lockout and 50BF
			// filters only for setpoints reached after NEUTOPCURR in iteration order.
			int sefValue = 0;

			FileStream fs = null;
			try
			{
				// The plain temp file receives every element the encrypted writer receives. Only
				// its byte length is used, to size the padding, and it is deleted at the end.
				string tempFileName = Path.GetTempFileName();
				XmlWriter writer = CreateEncryptWriter(filename, m_SettingPassWord, ref fs);
				XmlTextWriter tempWriter = new XmlTextWriter(tempFileName, Encoding.UTF8);
				tempWriter.Formatting = Formatting.Indented; // Just for readability, maybe better to set it to formatting.none
				tempWriter.Indentation = 2;
				writer.WriteStartElement("SP");
				tempWriter.WriteStartElement("SP");

				// save SPF header info
				if (getinfo != null)
				{
					// The header needs seven getinfo entries, indexes 0 to 6. Entry 4 is
					// overwritten with the current local time in en-US format; then both writers
					// copy each entry, with V holding its value and Desc its name.
					CultureInfo c = new CultureInfo("en-US");

					getinfo[4].value = DateTime.Now.ToString(c);
					writer.WriteStartElement("PRi");
					writer.WriteStartElement("SN");
					writer.WriteAttributeString("V", getinfo[0].value);
					writer.WriteAttributeString("Desc", getinfo[0].name);
					writer.WriteEndElement();
					writer.WriteStartElement("LOC");
					writer.WriteAttributeString("V", getinfo[1].value);
					writer.WriteAttributeString("Desc", getinfo[1].name);
					writer.WriteEndElement();
					writer.WriteStartElement("MAN");
					writer.WriteAttributeString("V", getinfo[2].value);
					writer.WriteAttributeString("Desc", getinfo[2].name);
					writer.WriteEndElement();
					writer.WriteStartElement("MOD");
					writer.WriteAttributeString("V", getinfo[3].value);
					writer.WriteAttributeString("Desc", getinfo[3].name);
					writer.WriteEndElement();
					writer.WriteStartElement("UTC");
					writer.WriteAttributeString("V", getinfo[4].value);
					writer.WriteAttributeString("Desc", getinfo[4].name);
					writer.WriteEndElement();
					writer.WriteStartElement("APP");
					writer.WriteAttributeString("V", getinfo[5].value);
					writer.WriteAttributeString("Desc", getinfo[5].name);
					writer.WriteEndElement();
					writer.WriteStartElement("VER");
					writer.WriteAttributeString("V", getinfo[6].value);
					writer.WriteAttributeString("Desc", getinfo[6].name);
					writer.WriteEndElement();
					writer.WriteEndElement();

					tempWriter.WriteStartElement("PRi");
					tempWriter.WriteStartElement("SN");
					tempWriter.WriteAttributeString("V", getinfo[0].value);
					tempWriter.WriteAttributeString("Desc", getinfo[0].name);
					tempWriter.WriteEndElement();
					tempWriter.WriteStartElement("LOC");
					tempWriter.WriteAttributeString("V", getinfo[1].value);
					tempWriter.WriteAttributeString("Desc", getinfo[1].name);
					tempWriter.WriteEndElement();
					tempWriter.WriteStartElement("MAN");
					tempWriter.WriteAttributeString("V", getinfo[2].value);
					tempWriter.WriteAttributeString("Desc", getinfo[2].name);
					tempWriter.WriteEndElement();
					tempWriter.WriteStartElement("MOD");
					tempWriter.WriteAttributeString("V", getinfo[3].value);
					tempWriter.WriteAttributeString("Desc", getinfo[3].name);
					tempWriter.WriteEndElement();
					tempWriter.WriteStartElement("UTC");
					tempWriter.WriteAttributeString("V", getinfo[4].value);
					tempWriter.WriteAttributeString("Desc", getinfo[4].name);
					tempWriter.WriteEndElement();
					tempWriter.WriteStartElement("APP");
					tempWriter.WriteAttributeString("V", getinfo[5].value);
					tempWriter.WriteAttributeString("Desc", getinfo[5].name);
					tempWriter.WriteEndElement();
					tempWriter.WriteStartElement("VER");
					tempWriter.WriteAttributeString("V", getinfo[6].value);
					tempWriter.WriteAttributeString("Desc", getinfo[6].name);
					tempWriter.WriteEndElement();
					tempWriter.WriteEndElement();
				}


				// FIRMVER and FIRMWARE BOT VER come from the SYSTEM settings group and are written
				// before any setpoint; the settings object must hold that group.
				writer.WriteStartElement("S");
				writer.WriteAttributeString("N", "FIRMVER");
				writer.WriteAttributeString("V", settings["SYSTEM"]["FIRMVER"]);
				writer.WriteEndElement();

				tempWriter.WriteStartElement("S");
				tempWriter.WriteAttributeString("N", "FIRMVER");
				tempWriter.WriteAttributeString("V", settings["SYSTEM"]["FIRMVER"]);
				tempWriter.WriteEndElement();

				writer.WriteStartElement("S");
				writer.WriteAttributeString("N", FirmBotVerNodeName);
				writer.WriteAttributeString("V", settings["SYSTEM"][FirmBotVerNodeName]);
				writer.WriteEndElement();

				tempWriter.WriteStartElement("S");
				tempWriter.WriteAttributeString("N", FirmBotVerNodeName);
				tempWriter.WriteAttributeString("V", settings["SYSTEM"][FirmBotVerNodeName]);
				tempWriter.WriteEndElement();

                // write software version
                if (ContextStaticVaris.Release_NumberAsInt >= 6)
                {
                    // The SOFTWARE entry is written only when
                    // ContextStaticVaris.Release_NumberAsInt is at least 6.
                    writer.WriteStartElement("S");
                    writer.WriteAttributeString("N", "SOFTWARE");
                    writer.WriteAttributeString("V", ContextStaticVaris.Software_Version);
                    writer.WriteEndElement();

                    tempWriter.WriteStartElement("S");
                    tempWriter.WriteAttributeString("N", "SOFTWARE");
                    tempWriter.WriteAttributeString("V", ContextStaticVaris.Software_Version);
                    tempWriter.WriteEndElement();
				}

                // Three entries are held back and written after every group:
                // RECLOSERCABINETTYPE_3PHASE, RECLOSERCABINETTYPE_TS and PurchaseTrSingle, in that
                // order, each using the setpoint's Value.
                CSetpoint[] restrictedSp = new CSetpoint[3]; // only 3 setpoints are restricted for now
				/************save all system setpoints****************/
				foreach (CSetpoints SPs in set)
				{
                    // Whole groups are filtered by SEF mode first. With SEF enabled, groups ending
                    // in 50G, 51G or 67G are left out; with it disabled, groups containing 50GS,
                    // 51GS or 67GS are. A skipped group keeps its IsSetpointChanged flag, because
                    // continue jumps past the reset.
                    if (SEFenable)
                    {
                        if (SkipFunctionGround.Any(gnd => SPs.ID.EndsWith(gnd)))
                        {
                            continue;
                        }
                    }
                    else if (SkipFunctionSEF.Any(s => SPs.ID.Contains(s)))
                    {
                        continue;
                    }

                    // Profile groups are named like "P3.xxx", and their three-character prefix
                    // goes in front of entry names: setpoint "X" in group "P3.50" is written as
                    // "P3.X". Other groups get no prefix. A group ID shorter than three characters
                    // throws.
                    profile = SPs.ID.Substring(0, 3);
                    if (!Regex.IsMatch(profile, @"P\d{1}\."))
                    {
                        profile = "";
                    }
                    foreach (CSetpoint sp in SPs)
                    {
                        // Only setpoints whose Ctrl is SP or FA, plus the exact IDs in
                        // MXWritetoFileStr, are exported.
                        if (sp.Ctrl == "SP" || sp.Ctrl == "FA" || IsMX_ID_Equal(sp.ID))
                        {
                            if (IsMX_ID_Equal(sp.ID))
                            {
                                // In local mode the ETH Hardware value is first refreshed from
                                // ContextStaticVaris.EthernetHardware. MX entries are written here
                                // with Value and then go on through the filters below like any
                                // other setpoint.
                                if (sp.ID.Equals("ETH Hardware") && CDataSet.DataSet.DataFlow.IsLocalMode)
                                {
                                    sp.Value = ContextStaticVaris.EthernetHardware;
                                }

                                writer.WriteStartElement("S");
                                writer.WriteAttributeString("N", sp.ID);
                                writer.WriteAttributeString("V", sp.Value.ToString());
                                writer.WriteEndElement();

                                tempWriter.WriteStartElement("S");
                                tempWriter.WriteAttributeString("N", sp.ID);
                                tempWriter.WriteAttributeString("V", sp.Value.ToString());
                                tempWriter.WriteEndElement();
                            }

                            if (SEFenable)
                            {
                                // Individual pickups are filtered by SkipGround or SkipSEF with
                                // Contains, mirroring the group filter above.
                                if (SkipGround.Any(gnd => sp.ID.Contains(gnd)))
                                {
                                    continue;
                                }
                            }
                            else if (SkipSEF.Any(s => sp.ID.Contains(s)))
                            {
                                continue;
                            }

                            // Some strings are stored inside setpoint IDs as "name,text". In .USER
                            // groups the first five characters become the name and everything
                            // after the sixth the value: ID "USER1,abc" gives N = prefix + "USER1"
                            // and V = "abc".
                            if (SPs.ID.Contains(".USER"))
                            {
                                writer.WriteStartElement("S");
                                writer.WriteAttributeString("N", profile + sp.ID.Substring(0, 5));
                                writer.WriteAttributeString("V", sp.ID.Substring(6, sp.ID.Length - 6));
                                writer.WriteEndElement();

                                tempWriter.WriteStartElement("S");
                                tempWriter.WriteAttributeString("N", profile + sp.ID.Substring(0, 5));
                                tempWriter.WriteAttributeString("V", sp.ID.Substring(6, sp.ID.Length - 6));
                                tempWriter.WriteEndElement();
                            }
                            else if (profileNames.Any(s => sp.ID.Contains(s)))
                            {
                                // Profile names use a seven-character name and no profile prefix:
                                // ID "P2_NAME,xyz" gives N = "P2_NAME" and V = "xyz".
                                writer.WriteStartElement("S");
                                writer.WriteAttributeString("N", sp.ID.Substring(0, 7));
                                writer.WriteAttributeString("V", sp.ID.Substring(8, sp.ID.Length - 8));
                                writer.WriteEndElement();

                                tempWriter.WriteStartElement("S");
                                tempWriter.WriteAttributeString("N", sp.ID.Substring(0, 7));
                                tempWriter.WriteAttributeString("V", sp.ID.Substring(8, sp.ID.Length - 8));
                                tempWriter.WriteEndElement();
                            }
                            else if (SPs.ID.Contains("SGI.DEFINITION"))
                            {
                                // SGI.DEFINITION groups use thirteen characters for the name and
                                // the text after the fourteenth for the value.
                                writer.WriteStartElement("S");
                                writer.WriteAttributeString("N", sp.ID.Substring(0, 13));
                                writer.WriteAttributeString("V", sp.ID.Substring(14, sp.ID.Length - 14));
                                writer.WriteEndElement();

                                tempWriter.WriteStartElement("S");
                                tempWriter.WriteAttributeString("N", sp.ID.Substring(0, 13));
                                tempWriter.WriteAttributeString("V", sp.ID.Substring(14, sp.ID.Length - 14));
                                tempWriter.WriteEndElement();
                            }
                            else if (!doNotWrite.Any(s => sp.ID.Contains(s)))
                            {
                                // Only IDs outside doNotWrite reach this toggle. It flips before
                                // any per-ID filter below, so a size-2 setpoint that a later check
                                // skips still suppresses the setpoint after it.
                                if (skipNextValue)
                                {
                                    skipNextValue = false;
                                }
                                else
                                {
                                    skipNextValue = (sp.Size == 2);
                                    // DeviceValue is the default export. The IDs checked next
                                    // replace it with values from ContextStaticVaris or the
                                    // current device.
                                    value = sp.DeviceValue;
                                    // for hardware version setpoint, it need to read real value
                                    if (sp.ID == "SEFENABLE.W")
                                    {
                                        value = ContextStaticVaris.sefvalue;
                                    }

                                    // to make the testing files to be in phase shift group
                                    if (sp.ID == "LEAOPTION.W")
                                    {
                                        value = CDataSet.DataSet.Device.LEAValue;
                                    }
                                    // Boolean options are exported as 1 when set and 0 otherwise.
                                    if (sp.ID == "Extended Option.W")
                                    {
                                        if (ContextStaticVaris.extendedIO)
                                        {
                                            value = 1;
                                        }
                                        else
                                        {
                                            value = 0;
                                        }
                                    }
                                    if (sp.ID == "IEC61850_purch_opt")
                                    {
                                        if (ContextStaticVaris.IECpurchase)
                                        {
                                            value = 1;
                                        }
                                        else
                                        {
                                            value = 0;
                                        }
                                    }
                                    if (sp.ID == "PurchaseTrSingle")
                                    {
                                        value = (int)CDataSet.DataSet.Device.OperationMode;
                                    }
                                    // CT Rating exports the index in ContextStaticVaris.phctrat.
                                    // Nom Frequency exports 1 for 60 Hz and 0 otherwise.
                                    if (sp.ID == "CT Rating")
                                    {
                                        value = ContextStaticVaris.phctrat;
                                    }
                                    if (sp.ID == "Nom Frequency")
                                    {
                                        if (ContextStaticVaris.Nominal_Freq60HZ)
                                        {
                                            value = 1;
                                        }
                                        else
                                        {
                                            value = 0;
                                        }
                                    }

                                    // NEUTOPCURR must come before the lockout and 50BF setpoints
                                    // in iteration order for the filters below to see its value;
                                    // until then sefValue is 0.
                                    if (sp.ID == "NEUTOPCURR")
                                    {
                                        sefValue = value;
                                    }

                                    // The phase-A twin of 69LOCKOUT is synchronized on export.
                                    // Three-phase devices copy the main value to .A, and other
                                    // devices copy .A back to the main setpoint. When the ID
                                    // matches, sp.Next must exist.
                                    if (sp.ID == "Input.69LOCKOUT" && sp.Next.ID == "Input.69LOCKOUT.A")
                                    {
                                        if (CDataSet.DataSet.Device.IsThreePhase)
                                        {
                                            sp.Next.Value = sp.Value;
                                        }
                                        else
                                        {
                                            sp.Value = sp.Next.Value;
                                        }
                                    }
                                    // high current lockout
                                    if (sp.ID.Contains("HICURLO.GS.PU"))
                                    {
                                        // With sefValue 0, both the SEF and ground
                                        // high-current-lockout pickups are left out. With sefValue
                                        // 1, the neutral one is left out.
                                        if (sefValue == 0)
                                        {
                                            continue;
                                        }
                                    }
                                    else if (sp.ID.Contains("HICURLO.GND.PU") && sefValue == 0)
                                    {
                                        continue;
                                    }

                                    if (sp.ID.Contains("HICURLO.NEU.PU") && sefValue == 1)
                                    {
                                        continue;
                                    }

                                    //ICS
                                    if (sp.ID.Contains("50BF.GSPU") && (sefValue == 0 || (sefValue == 1 && (ContextStaticVaris.sefvalue == 0 || ContextStaticVaris.sefvalue == 1))))
                                    {
                                        // With sefValue 0, both 50BF ground-type pickups are
                                        // dropped. With sefValue 1, 50BF.GSPU is kept only when
                                        // ContextStaticVaris.sefvalue is not 0 or 1, 50BF.GNDPU
                                        // only when it is not 2, 3 or 4, and 50BF.NEUPU is
                                        // dropped.
                                        continue;
                                    }

                                    if (sp.ID.Contains("50BF.GNDPU") && (sefValue == 0 || (sefValue == 1 && (ContextStaticVaris.sefvalue == 2 || ContextStaticVaris.sefvalue == 3 || ContextStaticVaris.sefvalue == 4))))
                                    {
                                        continue;
                                    }

                                    if (sp.ID.Contains("50BF.NEUPU") && sefValue == 1)
                                    {
                                        continue;
                                    }

                                    // LEA setpoints
                                    if (CDataSet.DataSet.Device.LEA_Is4Channels && (sp.ID.Contains("LEA_ZB") || sp.ID.Contains("LEA_ZC")))
                                    {
                                        // When the device has four LEA channels, LEA_ZB and LEA_ZC
                                        // entries are left out.
                                        continue;
                                    }

                                    // RADIUS Secret
                                    if (sp.ID == "RADIUS SECRET,dfltsec")
                                    {
                                        // String-carrying IDs are split at fixed offsets, with the
                                        // value starting one character after the name, past the
                                        // comma: RADIUS SECRET takes 13 name characters, PDC
                                        // STATION NAME 16, IDs containing _NAME 7 and SYNSTR_ 10.
                                        // The profile prefix goes in front of the name.
                                        writer.WriteStartElement("S");
                                        writer.WriteAttributeString("N", profile + sp.ID.Substring(0, 13));
                                        writer.WriteAttributeString("V", sp.ID.Substring(14, sp.ID.Length - 14));
                                        writer.WriteEndElement();

                                        tempWriter.WriteStartElement("S");
                                        tempWriter.WriteAttributeString("N", profile + sp.ID.Substring(0, 13));
                                        tempWriter.WriteAttributeString("V", sp.ID.Substring(14, sp.ID.Length - 14));
                                        tempWriter.WriteEndElement();
                                    }
                                    else if (sp.ID.Contains("PDC STATION NAME"))
                                    {
                                        writer.WriteStartElement("S");
                                        writer.WriteAttributeString("N", profile + sp.ID.Substring(0, 16));
                                        writer.WriteAttributeString("V", sp.ID.Substring(17, sp.ID.Length - 17));
                                        writer.WriteEndElement();

                                        tempWriter.WriteStartElement("S");
                                        tempWriter.WriteAttributeString("N", profile + sp.ID.Substring(0, 16));
                                        tempWriter.WriteAttributeString("V", sp.ID.Substring(17, sp.ID.Length - 17));
                                        tempWriter.WriteEndElement();
                                    }
                                    else if (sp.ID.Contains("_NAME"))
                                    {
                                        writer.WriteStartElement("S");
                                        writer.WriteAttributeString("N", profile + sp.ID.Substring(0, 7));
                                        writer.WriteAttributeString("V", sp.ID.Substring(8, sp.ID.Length - 8));
                                        writer.WriteEndElement();

                                        tempWriter.WriteStartElement("S");
                                        tempWriter.WriteAttributeString("N", profile + sp.ID.Substring(0, 7));
                                        tempWriter.WriteAttributeString("V", sp.ID.Substring(8, sp.ID.Length - 8));
                                        tempWriter.WriteEndElement();
                                    }
                                    else if (sp.ID.Contains("IPS_MSG") || sp.ID.StartsWith("COMIPS_MSG"))
                                    {
                                        // IPS_MSG strings are split at the first comma only, so
                                        // the text may itself contain commas. An ID with no comma
                                        // writes nothing.
                                        string[] spMess = sp.ID.Split(new char[] { ',' }, 2);
                                        if (spMess.Length > 1)
                                        {
                                            writer.WriteStartElement("S");
                                            writer.WriteAttributeString("N", spMess[0]);
                                            writer.WriteAttributeString("V", spMess[1]);
                                            writer.WriteEndElement();

                                            tempWriter.WriteStartElement("S");
                                            tempWriter.WriteAttributeString("N", spMess[0]);
                                            tempWriter.WriteAttributeString("V", spMess[1]);
                                            tempWriter.WriteEndElement();
                                        }
                                    }
                                    else if (sp.ID.Contains("SYNSTR_"))
                                    {
                                        writer.WriteStartElement("S");
                                        writer.WriteAttributeString("N", profile + sp.ID.Substring(0, 10));
                                        writer.WriteAttributeString("V", sp.ID.Substring(11, sp.ID.Length - 11));
                                        writer.WriteEndElement();

                                        tempWriter.WriteStartElement("S");
                                        tempWriter.WriteAttributeString("N", profile + sp.ID.Substring(0, 10));
                                        tempWriter.WriteAttributeString("V", sp.ID.Substring(11, sp.ID.Length - 11));
                                        tempWriter.WriteEndElement();
                                    }
                                    else if (sp.ID.Contains("RECLOSERCABINETTYPE_3PHASE"))
                                    {
                                        // Held back and written after all groups; see
                                        // restrictedSp.
                                        restrictedSp[0] = sp;
                                    }
                                    else if (sp.ID.Contains("RECLOSERCABINETTYPE_TS"))
                                    {
                                        restrictedSp[1] = sp;
                                    }
                                    else if (sp.ID.Equals("PurchaseTrSingle"))
                                    {
                                        restrictedSp[2] = sp;
                                    }
                                    else if (!sp.ID.Equals("PurchaseTrSingle_CFG"))
                                    {
                                        // Everything else is written as prefix plus ID with the
                                        // integer chosen above. PurchaseTrSingle_CFG is never
                                        // written.
                                        writer.WriteStartElement("S");
                                        writer.WriteAttributeString("N", profile + sp.ID);
                                        writer.WriteAttributeString("V", value.ToString());
                                        writer.WriteEndElement();

                                        tempWriter.WriteStartElement("S");
                                        tempWriter.WriteAttributeString("N", profile + sp.ID);
                                        tempWriter.WriteAttributeString("V", value.ToString());
                                        tempWriter.WriteEndElement();
                                    }

                                }
                            }
                        }
                    }
                    // Each exported group has its change flag cleared once its setpoints are
                    // written.
                    SPs.IsSetpointChanged = false;
				}

                for (int i = 0; i < restrictedSp.Length; i++)
                {
                    // Held-back entries are written without a profile prefix; slots that were
                    // never filled are skipped.
                    if (restrictedSp[i] != null && restrictedSp[i].ID!=null) 
					{
                        writer.WriteStartElement("S");
                        writer.WriteAttributeString("N", restrictedSp[i].ID);
                        writer.WriteAttributeString("V", restrictedSp[i].Value.ToString());
                        writer.WriteEndElement();

                        tempWriter.WriteStartElement("S");
                        tempWriter.WriteAttributeString("N", restrictedSp[i].ID);
                        tempWriter.WriteAttributeString("V", restrictedSp[i].Value.ToString());
                        tempWriter.WriteEndElement();
                    }
                }

                // Both roots are closed and each writer gets the same trailing newline, so the
                // temp file's length matches what the encrypted writer was given.
                writer.WriteEndElement();
				writer.WriteWhitespace(Environment.NewLine);

				tempWriter.WriteEndElement();
				tempWriter.WriteWhitespace(Environment.NewLine);
				tempWriter.Close();

				string extraBytes = "";
                // A 1000-byte plain copy needs no spaces, while 1003 bytes needs 5 to reach 1008.
                // With zero padding, an aligned plaintext gets no extra bytes, so decryption
                // yields only the XML and trailing spaces.
                long fileSize = new FileInfo(tempFileName).Length;
                long bigFileSize = fs.Length;
                // to make file as multiple of 8 so 3DES works out correctly
                for (; fileSize % 8 != 0; fileSize++)
                {
                    extraBytes += " ";
                }
                writer.WriteWhitespace(extraBytes);

                writer.Close();
				File.Delete(tempFileName);
				if (fs != null)
				{
					fs.Close();
					fs = null;
				}
			}
			catch(Exception ex)
			{
				// Any failure shows a message box and returns false.
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			return true;
		}

        /// <summary>
        /// Gets the firmware type from the SPF
        /// </summary>
        /// <param name="filename">Whole file path.</param>
        /// <returns>string firmware type either 339 or 347</returns>
        public static string GetFirmwareType(string filename)
        {
            // The default is "347". It becomes "339" only if an S entry whose name contains
            // FIRMVER has a value containing 339. Any read or decrypt failure also yields "347",
            // and the file stream is closed in every case.
            string type = "347";
            FileStream fs = null;
            try
            {

                XmlReader reader = CreateDecryptReader(filename, m_SettingPassWord, ref fs);

                XmlDocument doc = new XmlDocument();
                doc.Load(reader);

                foreach(XmlNode n in doc.DocumentElement.ChildNodes)
                {
                    // Attributes are read by position: N must be first and V second.
                    if(n.Name=="S" && n.Attributes[0].Value.Contains("FIRMVER") && n.Attributes[1].Value.Contains("339"))
                    {
                        type = "339";
                        break;
                    }
                }
            }
            catch
            {
                type = "347"; // if an error occures set it to this one as a default firm ver.
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
            return type;
        }

        /// <summary>
        /// read in all points from setpoints SPF file 
        /// </summary>
		protected static Dictionary<String, int> readInAllPoints(string filename)
		{
			// Returns SPF entries as name to int. String-carrying entries have no numeric value
			// and are stored as the key "name,value" mapped to 0. A file that fails to parse shows
			// a message and returns an empty dictionary.
			Dictionary<string, int> dict = new Dictionary<string, int>();

			FileStream fs = null;
			// The decrypting reader is created outside the try, so a missing file throws to the
			// caller instead of returning an empty dictionary.
			XmlReader reader = CreateDecryptReader(filename, m_SettingPassWord, ref fs);

			XmlDocument doc = new XmlDocument();

			try
			{
				doc.Load(reader);
			}
			catch
			{
				MessageBox.Show("Setpoint File is corrupt!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return dict;
			}

			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				if (node.Name == "PRi")
				{
					// A PRi section replaces the static getinfo. Each child is keyed by its Desc
					// attribute (second), with V (first) as the value, and writeOutAllPoints later
					// writes these back.
					getinfo = new Informations();

					foreach (XmlNode prinode in node.ChildNodes)
					{
						string key = prinode.Attributes[1].Value;
						Information info = getinfo.Add(key , new Information());
						info.name = prinode.Attributes[1].Value;
						info.value = prinode.Attributes[0].Value;
					}
					continue;
				}
				else if(node.Name == "S" )
				{
					// USER entries (but not USER ACCESS CFG), and _NAME, IPS_MSG, SYNSTR_ and PDC
					// STATION NAME entries, are rejoined as "name,value" keys: N "P1.USER1" with V
					// "abc" becomes "P1.USER1,abc". A duplicate key makes Add throw, and the catch
					// skips it.
					if ((node.Attributes[0].Value.Contains("USER")) && (!node.Attributes[0].Value.Contains("USER ACCESS CFG")))
					{
						try
						{
							dict.Add(node.Attributes[0].Value + ',' + node.Attributes[1].Value, 0);
						}
						catch
						{
							continue;
						}
						continue;
					}
					else if (node.Attributes[0].Value.Contains("_NAME"))
					{
						try
						{
							dict.Add(node.Attributes[0].Value + ',' + node.Attributes[1].Value, 0);
						}
						catch
						{
							continue;
						}
						continue;
					}            
					else if (node.Attributes[0].Value.Contains("IPS_MSG") || node.Attributes[0].Value.StartsWith("COMIPS_MSG"))
					{                
						try
						{
							dict.Add(node.Attributes[0].Value + ',' + node.Attributes[1].Value, 0);
						}
						catch
						{
							continue;
						}
						continue;
					}
					else if (node.Attributes[0].Value.Contains("SYNSTR_"))
					{
						try
						{
							dict.Add(node.Attributes[0].Value + ',' + node.Attributes[1].Value, 0);
						}
						catch
						{
							continue;
						}
						continue;
					}                    
                    else if (node.Attributes[0].Value.Contains("PDC STATION NAME"))
                    {
                        try
                        {
                            dict.Add(node.Attributes[0].Value + ',' + node.Attributes[1].Value, 0);
                        }
                        catch
                        {
                            continue;
                        }
                        continue;
                    }

					int value;
					// Other entries need a value that parses as int or uint. Non-numeric values
					// are dropped, and for a repeated name the first occurrence wins.
					if (tryParseSpValue(node.Attributes[1].Value, out value) && !dict.ContainsKey(node.Attributes[0].Value)) 
					{
						dict.Add(node.Attributes[0].Value, value);
					}
                }
			}
			reader.Close();
			if (fs != null)
			{
				fs.Close();
				fs = null;
			}
			return dict;
		}


		/// <summary>
		///  Opens the calibration setpoints file.
		/// </summary>
		/// <param name="calibrationFile">The calibration file name.</param>
		/// <param name="calibSps">Calibration setpoints.</param>
		public static void OpenCalibSPFile(string calibrationFile, CSetpoints calibSps)
		{
			// A null dictionary means the file could not be read; readCalibrationPoints has
			// already shown the message.
			Dictionary<String, int> dict = readCalibrationPoints(calibrationFile);
			if (dict == null)
			{
				return;
			}
			bool skip = false;
            foreach (CSetpoint sp in calibSps)
            {
                if (skip)
                {
                    skip = false;
                }
                else
                {
                    // After a setpoint with Size above 1, the next setpoint in the collection is
                    // not initialized from the file, even if its ID is present.
                    skip = (sp.Size > 1);
                    if (dict.ContainsKey(sp.ID))
                    {
                        sp.InitValue(dict[sp.ID]);
                    }
                }
            }

        }

        /// <summary>
        /// read calibration points
        /// </summary>
		public static Dictionary<String, int> readCalibrationPoints(string filename)
		{
			Dictionary<string, int> dict = new Dictionary<string, int>();

			XmlDocument doc = new XmlDocument();
			try
			{
				// Calibration files are plain XML. With XmlResolver set to null, external DTDs and
				// entities are not fetched.
				XmlTextReader reader = new XmlTextReader(filename);
				reader.XmlResolver = null;
				doc.Load(reader);

				XmlNodeList nodes = doc.DocumentElement.SelectNodes("/CALIBDATA/CALIB");
				int val = 0;
				foreach (XmlNode node in nodes)
				{
					// CALIB elements under CALIBDATA supply ID and VALUE. Values outside the int
					// and uint ranges are skipped, and for a repeated ID the first occurrence
					// wins.
					if (tryParseSpValue(node.Attributes["VALUE"].Value, out val) && !dict.ContainsKey(node.Attributes["ID"].Value))
					{
						dict.Add(node.Attributes["ID"].Value, val);
					}
				}
				reader.Close();
			}
			catch
			{
				MessageBox.Show("Setpoint File is corrupt!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return null;
			}
			return dict;
		}


		private static bool tryParseSpValue(string value, out int intVal)
		{ 
			// Accepts the whole int and uint ranges: "-5" gives -5, while "4294967295" fails as
			// int, parses as uint and, under the default unchecked cast, gives -1.
			bool result = false;
			intVal = 0;
			int valInt;
			if (Int32.TryParse(value, out valInt))
			{
				intVal = valInt;
				result = true;
			}
			else
			{
				uint valUInt;
				if (UInt32.TryParse(value, out valUInt))
				{
					intVal = (int)valUInt;
					result = true;
				}	
			}
			return result;
		}


		/// <summary>
		/// Determines 
		///  if the setpoint result is in the MX list
		///	 then transfers to the config values
		/// if the setpoint.id is in the designated list written to the device config files
		/// </summary>
		/// <param name="spID">The setpoint identifier.</param>
		/// <returns></returns>
		private static bool IsMX_ID_Equal(string spID)
        {
            // Exact, case-sensitive comparison against each entry of MXWritetoFileStr.
            for (int i = 0; i < MXWritetoFileStr.Length; i++)
            {
                if (spID == MXWritetoFileStr[i])
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Transfer SPF Values to Setpoints
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="spSet"></param>
        public static void OpenSPFile(string filename, CSetpointsSet spSet)
		{
            string profile;
			// All file values are loaded first. String-carrying entries arrive as "name,text" keys
			// with value 0, and the branches below rebuild setpoint IDs from them before the value
			// lookup.
			Dictionary<String, int> dict = readInAllPoints(filename);
			bool skip = false;
			foreach (CSetpoints sps in spSet)
			{
                // Same profile-prefix rule as writeOutAllPoints, so an entry written as "P3.X" is
                // found again for setpoint X in group "P3.50".
                profile = sps.ID.Substring(0, 3);
                if (!Regex.IsMatch(profile, @"P\d{1}\."))
                {
                    profile = "";
                }
                foreach (CSetpoint sp in sps)
				{
                    // Same Ctrl filter as the writer: SP, FA, or an exact MX list ID.
                    if (sp.Ctrl == "SP" || sp.Ctrl == "FA" || IsMX_ID_Equal(sp.ID))
                    {

                        // ETH Hardware only updates ContextStaticVaris.EthernetHardware and never
                        // reaches InitValue.
                        if (sp.ID == "ETH Hardware" && dict.ContainsKey(sp.ID))
						{
							// This needs to be done here to accomadate MX Unitis
							ContextStaticVaris.EthernetHardware = dict[sp.ID];
						}
						else
						{
							// A USER setpoint takes its text from the first key containing the
							// prefix plus its first five characters. Substring(9) fits a prefixed
							// key: "P1.USER1,abc" gives the ID "USER1,abc". A matching key shorter
							// than nine characters turns the ID into USER ACCESS CFG.
							if (sp.ID.Contains("USER") && !sp.ID.Contains("USER ACCESS CFG") && !sp.ID.Contains("USERCURVE") && !sp.ID.Contains("SGI_USER"))
							{
								List<KeyValuePair<string, int>> userkey = dict.Where(pv => pv.Key.Contains( profile + sp.ID.Substring(0,5))).ToList();
								if (userkey.Count > 0)
								{
									if (userkey[0].Key.Count() >= 9)
									{
										sp.ID = sp.ID.Substring(0, 5) + ',' + userkey[0].Key.Substring(9);
									}
									else
									{
										sp.ID = "USER ACCESS CFG";
									}
								}
							}
							else if (sp.ID.Contains("_NAME"))
							{
	                            // _NAME setpoints search by their first eight characters (name and
	                            // comma) and take the key's text after index 8: key "P2_NAME,xyz"
	                            // gives the ID "P2_NAME,xyz". No profile prefix is used in this
	                            // search.
	                            List<KeyValuePair<string, int>> namekey = dict.Where(pv => pv.Key.Contains(sp.ID.Substring(0,8))).ToList();
	                            if (namekey.Count > 0)
	                            {
	                                if (namekey[0].Key.Count() >= 8)
	                                {                                   
	                                    sp.ID = sp.ID.Substring(0, 7) + ',' + namekey[0].Key.Substring(8);
	                                }
	                                else
	                                {
	                                    sp.ID = sp.ID.Substring(0, 7) + ',' + sp.ID.Substring(8);
	                                }
	                            }
							}                        
							else if (sp.ID.Contains("IPS_MSG") || sp.ID.StartsWith("COMIPS_MSG"))
	                        {
								string[] spMess = sp.ID.Split(new char[] { ',' }, 2);
								if (spMess.Length > 1)
								{
									try
									{
										// IPS_MSG IDs take the first key that starts with the part
										// before the comma and keep the key's remainder, comma
										// included. If no key matches, First throws and only a
										// console note is written.
										KeyValuePair<string, int> msgkey = dict.First(pv => pv.Key.StartsWith(spMess[0]));
										if (msgkey.Key.Count() >= 8)
										{
											sp.ID = spMess[0] + msgkey.Key.Substring(spMess[0].Length);
										}
										else
										{
											sp.ID = sp.ID.Substring(0, 10) + ',' + sp.ID.Substring(11);
										}
									}
									catch
									{
										Console.WriteLine("Setpoint not found: " + spMess[0]);
									}
								}
							}
							else if (sp.ID.Contains("SYNSTR_"))
							{
	                            // SYNSTR_ IDs search by ten characters and take the key's text
	                            // after index 11.
	                            List<KeyValuePair<string, int>> synkey = dict.Where(pv => pv.Key.Contains(sp.ID.Substring(0,10)) ).ToList();
	                            if (synkey.Count > 0)
	                            {
	                                if (synkey[0].Key.Count() >= 8)
	                                {
	                                    sp.ID = sp.ID.Substring(0, 10) + ',' + synkey[0].Key.Substring(11);
	                                }
	                                else
	                                {
	                                    sp.ID = sp.ID.Substring(0, 10) + ',' + sp.ID.Substring(11);
	                                }
	                            }
							}
							else if (sp.ID.Contains("PDC STATION NAME"))
							{
	                            // PDC STATION NAME IDs search by sixteen characters and take the
	                            // key's text after index 17.
	                            List<KeyValuePair<string, int>> synkey = dict.Where(pv => pv.Key.Contains(sp.ID.Substring(0,16))).ToList();
	                            if (synkey.Count > 0)
	                            {
	                                if (synkey[0].Key.Count() >= 17)
	                                {
	                                    sp.ID = sp.ID.Substring(0, 16) + ',' + synkey[0].Key.Substring(17);
	                                }
	                                else
	                                {
	                                    sp.ID = sp.ID.Substring(0, 5) + ',' + sp.ID.Substring(18);
	                                }
	                            }
							}else if (sp.ID.Contains("SGI_USER"))
	                        {
								// SGI_USER keeps its own first fourteen characters and appends the
								// matching key's text from index 14 on.
								List<KeyValuePair<string, int>> userkey = dict.Where(pv => pv.Key.Contains(sp.ID.Substring(0,13))).ToList();
								if (userkey.Count > 0)
								{
									if (userkey[0].Key.Count() >= 13)
									{
										sp.ID = sp.ID.Substring(0, 14) + userkey[0].Key.Substring(14);
									}
	                                else 
	                                {
	                                    sp.ID = sp.ID.Substring(0, 14) + sp.ID.Substring(14);
	                                }
								}
							}

							// As in writeOutAllPoints, the setpoint after a size-2 setpoint gets
							// nothing from the dictionary, because the file holds one entry per
							// pair.
							if (skip)
	                        {
								skip = false;
							}
							else
	                        {
	                            // Values are looked up by prefix plus the possibly rebuilt ID, and
	                            // a missing key leaves the setpoint unchanged. Rebuilt string IDs
	                            // match their "name,text" keys and receive 0.
	                            if (sp.Size != 1)
	                            {
	                                skip = true;
	                                if (dict.ContainsKey(profile + sp.ID))
	                                {
	                                    sp.InitValue(dict[profile + sp.ID]);
	                                }
	                            }
	                            else
	                            {
	                                skip = false;
	                                if (dict.ContainsKey(profile + sp.ID))
	                                {
	                                    sp.InitValue(dict[profile + sp.ID]);
	                                }
	                            }

								// A setpoint "X.W" also sets its sibling "X" from its 32-bit
								// value, when that sibling exists in the same group and its Ctrl
								// is MX.
								if(sp.ID.EndsWith(".W"))
								{
									string idWithoutW = sp.ID.Substring(0, sp.ID.Length-2);
									if(sps[idWithoutW]!=null && sps[idWithoutW].Ctrl == "MX")
									{
										sps[idWithoutW].InitValue(sp.Value32);
									}
								}
								// Mapped IDs also push their 32-bit value into the named SYSTEM
								// setpoint; see MappedSetpoints.
								if (MappedSetpoints.ContainsKey(sp.ID))
								{
									spSet["SYSTEM"][MappedSetpoints[sp.ID]].InitValue(sp.Value32);
								}
	                        }
						}

					}
				}
			}
		}


		/// <summary>
		///  Gets the individual setpoint value from the SPF file.
		/// </summary>
		/// <param name="filename">SPF file path.</param>
		/// <param name="nodename">SPF setpoint name.</param>
		/// <returns></returns>
		public static string GetIndividualSetpoint(string filename, string nodename)
		{
			// Returns the V attribute of the S entry whose N equals nodename, "" when there is
			// none, and the literal "catch" when reading fails. A name containing an apostrophe
			// breaks the XPath quoting and also ends in "catch".
			string setpoint = "";
			try
			{
				FileStream fs = null;
				XmlReader reader = CreateDecryptReader(filename, m_SettingPassWord, ref fs);

				XmlDocument doc = new XmlDocument();

				doc.Load(reader);

				XmlElement el = doc.DocumentElement;
				string xpath = string.Format("/SP/S[@N='{0}']", nodename);
				XmlNode n = doc.SelectSingleNode(xpath);
				if (n != null)
				{
					setpoint = n.Attributes["V"].Value;
				}
				fs.Close();
			}
			catch
            {
				CMessages.ShowDebugErrorMessage("Error retrive IndividualSetpoint " + nodename);
				setpoint = "catch";
            }
			return setpoint;
				
		}
		
		/// <summary>
		/// Prepare SPF file to send to device.
		/// </summary>
		/// <param name="filename"> SPF file name</param>
		/// <param name="spsSet"> CSetpointsSet which has all setpoints</param>
		public static string PrepareSPF_ForSending(string filename, CSetpointsSet spsSet)
        {
			// If config mode is on and the file already has FIRMWARE BOT VER, the original path is
			// returned unchanged. Otherwise a filtered copy is written next to it, encrypted with
			// the settings password, and the copy's path is returned.
			FileStream fs_r = null;
			FileStream fs_w = null;
			XmlReader reader = CreateDecryptReader(filename, m_SettingPassWord, ref fs_r);

			XmlDocument doc = new XmlDocument();
			doc.Load(reader);

			XmlElement el = doc.DocumentElement;

			//only write FIRMWARE BOT VER for the NC firmware. When in CONFIG mode, none of the NC settings should be written to the file
			//therefore, we can first assume that the write is in CONFIG mode before the following line is executed
			//**when SPF to be used belongs to NC then the following if statement will be true
			bool firmBotVarNodeWritten = (doc.SelectSingleNode(string.Format("/SP/S[@N='{0}']", FirmBotVerNodeName)) != null);
			// Only the first element of ContextStaticVaris.UseConfigMode is consulted.
			bool config = ContextStaticVaris.UseConfigMode[0];

            //if format doesn't contain NC bot version then we can assume that this SPF is already formatted for the CONFIG
            //or that the SPF is about to be formatted for CONFIG
            if (config && firmBotVarNodeWritten)
            {
                return filename;
			}
            else
            {
				string newfilename = filename;
				// The output name is the lowercased path with ".spf" replaced by "nc.fps": "A.SPF"
				// becomes "anc.fps", and the temp copy becomes "a.TEMPfps".
				newfilename = newfilename.ToLower();
				newfilename = newfilename.Replace(".spf", "nc.fps");

				string tempFileName = newfilename.Replace("nc.fps", ".TEMPfps");
				XmlWriter writer = CreateEncryptWriter(newfilename, m_SettingPassWord, ref fs_w);
				XmlTextWriter tempWriter = new XmlTextWriter(tempFileName, Encoding.UTF8);
				tempWriter.Formatting = Formatting.Indented; // Just for readability, maybe better to set it to formatting.none
				tempWriter.Indentation = 2;
				writer.WriteStartElement("SP");
				tempWriter.WriteStartElement("SP");

				foreach (XmlNode node in el.ChildNodes)
				{
					if (node.Name == "S")
					{
						// Outside config mode, names from doNotWriteEthernet and ActiveProfile are
						// dropped, and so are nameplate setpoints unless
						// ContextStaticVaris.NamePlateWrite is set.
						if (!config)
						{
							// This cant be written in the NC firmware
							if (doNotWriteEthernet.Any(s => node.Attributes[0].Value.Contains(s)) || node.Attributes[0].Value.Contains("ActiveProfile"))
							{
								continue;
							}
							else if (!ContextStaticVaris.NamePlateWrite && spsSet.NamePlateSps[node.Attributes[0].Value] != null)
							{
								continue;
							}
						}

						// special case for GLOBAL PORTS ENABLE only for CI
						if (!config && node.Attributes[0].Value == "GLOBAL PORTS ENABLE")
						{
							// Outside config mode, GLOBAL PORTS ENABLE is written with bits 0xE000
							// cleared: 57359 (0xE00F) becomes 15. A non-numeric value throws out
							// of this method.
							string port = "";
							int temptype = 0;

							temptype = Convert.ToInt32(node.Attributes[1].Value);

							temptype = temptype & ~0xE000; // Clear bits 0xE000

							port = temptype.ToString();

							writer.WriteStartElement("S");
							writer.WriteAttributeString("N", node.Attributes["N"].Value);
							writer.WriteAttributeString("V", port);
							writer.WriteEndElement();

							tempWriter.WriteStartElement("S");
							tempWriter.WriteAttributeString("N", node.Attributes["N"].Value);
							tempWriter.WriteAttributeString("V", port);
							tempWriter.WriteEndElement();
						}
						else
						{
							writer.WriteStartElement("S");
							writer.WriteAttributeString("N", node.Attributes["N"].Value);
							writer.WriteAttributeString("V", node.Attributes["V"].Value);
							writer.WriteEndElement();

							tempWriter.WriteStartElement("S");
							tempWriter.WriteAttributeString("N", node.Attributes["N"].Value);
							tempWriter.WriteAttributeString("V", node.Attributes["V"].Value);
							tempWriter.WriteEndElement();
						}

						//only write FIRMWARE BOT VER if not writing to the CONFIG firmware
						//if format doesn't contain NC bot version then we can assume that this SPF is already formatted for the CONFIG
						//or that the SPF is about to be formatted for CONFIG
						if (!firmBotVarNodeWritten && node.Attributes[0].Value == "FIRMVER")
						{
							// FIRMWARE BOT VER is written right after FIRMVER, once, as the last
							// six characters of FIRMVER: "ABC123456" gives "123456". A FIRMVER
							// shorter than six characters throws.
							string nv = node.Attributes["V"].Value.Substring(node.Attributes["V"].Value.Length - 6);

							writer.WriteStartElement("S");
							writer.WriteAttributeString("N", FirmBotVerNodeName);
							writer.WriteAttributeString("V", nv);
							writer.WriteEndElement();

							tempWriter.WriteStartElement("S");
							tempWriter.WriteAttributeString("N", FirmBotVerNodeName);
							tempWriter.WriteAttributeString("V", nv);
							tempWriter.WriteEndElement();

							firmBotVarNodeWritten = true;	// only want to write it once per file .... if it has been written tells the program to not write it
						}

					}
				}
				writer.WriteEndElement();
				writer.WriteWhitespace(Environment.NewLine);

				tempWriter.WriteEndElement();
				tempWriter.WriteWhitespace(Environment.NewLine);
				tempWriter.Close();

				string extraBytes = "";
				// Same padding as writeOutAllPoints: the temp copy's length sets how many spaces
				// bring the plaintext to a multiple of 8 bytes.
				long fileSize = new FileInfo(tempFileName).Length;
				long bigFileSize = fs_r.Length;
				for (; fileSize % 8 != 0; fileSize++)
				{
					extraBytes += " ";
				}
				writer.WriteWhitespace(extraBytes);

				writer.Close();
				File.Delete(tempFileName);
				reader.Close();

				writer.Close();
				if (fs_r != null)
				{
					fs_r.Close();
					fs_r = null;
				}
				if (fs_w != null)
				{
					fs_w.Close();
					fs_w = null;
				}

				return newfilename;
            }
		}


		/// <summary>
		///  Prepares the name plate SPF file to send to device.
		/// </summary>
		/// <param name="filename">SPF file name</param>
		/// <param name="spsSet">CSetpointsSet which has all setpoints</param>
		/// <returns></returns>
		public static string PrepareNamePlateSPF_ForSending(string filename, CSetpointsSet spsSet)
        {
			// Same flow and the same "nc.fps" output name as PrepareSPF_ForSending, but only
			// nameplate setpoints are copied, with their values unchanged, and GLOBAL PORTS ENABLE
			// gets no bit masking.
			FileStream fs_r = null;
			FileStream fs_w = null;
			XmlReader reader = CreateDecryptReader(filename, m_SettingPassWord, ref fs_r);

			XmlDocument doc = new XmlDocument();
			doc.Load(reader);

			XmlElement el = doc.DocumentElement;

			//only write FIRMWARE BOT VER for the NC firmware. When in CONFIG mode, none of the NC settings should be written to the file
			//therefore, we can first assume that the write is in CONFIG mode before the following line is executed
			//**when SPF to be used belongs to NC then the following if statement will be true
			bool firmBotVarNodeWritten = (doc.SelectSingleNode(string.Format("/SP/S[@N='{0}']", FirmBotVerNodeName)) != null);
			bool config = ContextStaticVaris.UseConfigMode[0];

			//if format doesn't contain NC bot version then we can assume that this SPF is already formatted for the CONFIG
			//or that the SPF is about to be formatted for CONFIG
			if (config && firmBotVarNodeWritten)
			{
				return filename;
			}
			else
			{
				string newfilename = filename;
				newfilename = newfilename.ToLower();
				newfilename = newfilename.Replace(".spf", "nc.fps");

				string tempFileName = newfilename.Replace("nc.fps", ".TEMPfps");
				XmlWriter writer = CreateEncryptWriter(newfilename, m_SettingPassWord, ref fs_w);
				XmlTextWriter tempWriter = new XmlTextWriter(tempFileName, Encoding.UTF8);
				tempWriter.Formatting = Formatting.Indented; // Just for readability, maybe better to set it to formatting.none
				tempWriter.Indentation = 2;
				writer.WriteStartElement("SP");
				tempWriter.WriteStartElement("SP");

				foreach (XmlNode node in el.ChildNodes)
				{
					if (node.Name == "S")
					{
						// This cant be written in the NC firmware
						if (config || (!doNotWriteEthernet.Any(s => node.Attributes[0].Value.Contains(s)) && !node.Attributes[0].Value.Contains("ActiveProfile")))
						{
							if (spsSet.NamePlateSps[node.Attributes[0].Value] != null)
							{
								writer.WriteStartElement("S");
								writer.WriteAttributeString("N", node.Attributes["N"].Value);
								writer.WriteAttributeString("V", node.Attributes["V"].Value);
								writer.WriteEndElement();

								tempWriter.WriteStartElement("S");
								tempWriter.WriteAttributeString("N", node.Attributes["N"].Value);
								tempWriter.WriteAttributeString("V", node.Attributes["V"].Value);
								tempWriter.WriteEndElement();	
							}

							//only write FIRMWARE BOT VER if not writing to the CONFIG firmware
							//if format doesn't contain NC bot version then we can assume that this SPF is already formatted for the CONFIG
							//or that the SPF is about to be formatted for CONFIG
							if (!firmBotVarNodeWritten && (node.Attributes[0].Value == "FIRMVER"))
							{
								string nv = node.Attributes["V"].Value.Substring(node.Attributes["V"].Value.Length - 6);

								writer.WriteStartElement("S");
								writer.WriteAttributeString("N", FirmBotVerNodeName);
								writer.WriteAttributeString("V", nv);
								writer.WriteEndElement();

								tempWriter.WriteStartElement("S");
								tempWriter.WriteAttributeString("N", FirmBotVerNodeName);
								tempWriter.WriteAttributeString("V", nv);
								tempWriter.WriteEndElement();

								firmBotVarNodeWritten = true;	// only want to write it once per file .... if it has been written tells the program to not write it
							}
						}
					}
				}
				writer.WriteEndElement();
				writer.WriteWhitespace(Environment.NewLine);

				tempWriter.WriteEndElement();
				tempWriter.WriteWhitespace(Environment.NewLine);
				tempWriter.Close();

				string extraBytes = "";
				long fileSize = new FileInfo(tempFileName).Length;
				long bigFileSize = fs_r.Length;
				for (; fileSize % 8 != 0; fileSize++)
				{
					extraBytes += " ";
				}
				writer.WriteWhitespace(extraBytes);

				writer.Close();
				File.Delete(tempFileName);
				reader.Close();

				writer.Close();
				if (fs_r != null)
				{
					fs_r.Close();
					fs_r = null;
				}
				if (fs_w != null)
				{
					fs_w.Close();
					fs_w = null;
				}

				return newfilename;
			}
		}
		#endregion // Convert Xml Document to collection

		#region Output routines
		/// <summary>
		/// Output Summary of setpoints from collection to Xml file using xml writer
		/// </summary>
		/// <param name="writer">XmlWriter object</param>
		/// <param name="sps">Setpoints collection</param>
		protected static void OutputSetpointsSummary(XmlWriter writer, CSetpoints sps)
		{
			// Writes one SP per setpoint, with V set to Value times Scale and left empty for zero:
			// Value 12 with Scale 100 writes "1200".
			writer.WriteStartElement("SPs");
			writer.WriteAttributeString("ID", sps.ID);
			for (int j = 0; j < sps.Count; j++)
			{
				CSetpoint sp = sps[j];
				writer.WriteStartElement("SP");
				writer.WriteAttributeString("ID", sp.ID);
				writer.WriteAttributeString("V", (sp.Value == 0 ? "" : (sp.Value * sp.Scale).ToString()));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}


		/// <summary>
		/// Output Setpoint from collection to Xml file using xml writer
		/// </summary>
		/// <param name="sp">Setpoint object</param>
		/// <param name="writer">XmlWriter object</param>
		protected static void OutputSetpointsToWriter(CSetpoint sp, XmlWriter writer)
		{
			// Attributes equal to their plain defaults are written empty: MIN 0, MAX 65535, SCA 1
			// and INC 1. The SP element is left open for the caller to extend and close.
			writer.WriteStartElement("SP");
			writer.WriteAttributeString("ID", sp.ID);
			writer.WriteAttributeString("V", (sp.Value == 0 ? "" : (sp.Value * sp.Scale).ToString()));
			if (sp.Previous == null)
				writer.WriteAttributeString("REG", sp.Register.ToString());
			else
				writer.WriteAttributeString("REG", sp.Register.ToString());
			writer.WriteAttributeString("MIN", (sp.Min == 0 ? "" : sp.Min.ToString()));
			writer.WriteAttributeString("MAX", (sp.Max == UInt16.MaxValue ? "" : sp.Max.ToString()));
			writer.WriteAttributeString("SCA", (sp.Scale == 1 ? "" : sp.Scale.ToString()));
			writer.WriteAttributeString("INC", (sp.Increment == 1 ? "" : sp.Increment.ToString()));
			writer.WriteAttributeString("TYP", sp.Type.ToString());
		}


		/// <summary>
		/// Output settings from collection to Xml file using xml writer 
		/// </summary>
		/// <param name="writer">XmlWriter object to write</param>
		/// <param name="settings">Settings object</param>
		protected static void OutputSettings(XmlWriter writer, CSettings settings)
		{
			// A null SettingType gives the root name SETTING, and a null ID gives an empty ID.
			// Groups and values are written in collection index order.
			writer.WriteStartElement(settings.SettingType ?? "SETTING");
			writer.WriteAttributeString("ID", settings.ID ??"");
			for (int settingIndex = 0; settingIndex < settings.Count; settingIndex++)
			{
				CStringCollection stringCol = settings[settingIndex];
				writer.WriteStartElement("SETs");
				writer.WriteAttributeString("ID", settings.GetKey(settingIndex));
				for (int j = 0; j < stringCol.Count; j++)
				{
					writer.WriteStartElement("STR");
					writer.WriteAttributeString("ID", stringCol.GetKey(j));
					writer.WriteAttributeString("V", stringCol[j]);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}


		/// <summary>
		/// Load Settings from Xml reader to collection
		/// </summary>
		/// <param name="collection">Setting collection in the xml</param>
		/// <param name="settings">Settings object</param>
		protected static void InputSettings(XmlNodeList collection, CSettings settings)
        {
            foreach (XmlNode node in collection)
            {
                // Each child element is a group keyed by its first attribute. An existing group
                // with that key is reused, so repeated groups, or groups already loaded, are
                // merged.
                string key2 = node.Attributes[0].Value.Trim();

				
				CStringCollection strCol =  settings[key2]  ?? settings.Add(key2 , new CStringCollection());
				

				// Only element children with an ID attribute can be handled; a comment node passes
				// only when its text is the one checked just below.
				foreach (XmlNode node2 in node.ChildNodes)
				{
					// this is to skip the comment in the return xml file
					if (node2.Value == "NEVER CHANGE THE REGISTER NUMBERS OF THIS SECTION")
					{
						continue;
					}
					// special setting update for firmware version
					if ( node2.Attributes["ID"].Value.Trim() == "FIRMVER" || node2.Attributes["ID"].Value.Trim() == "FIRMVER.L"  )
					{
						// FIRMVER and FIRMVER.L store their second attribute as the value, plus a
						// companion key with ".REG" holding the REG attribute; FIRMVER thus also
						// yields FIRMVER.REG.
						strCol.Add(node2.Attributes["ID"].Value.Trim(), node2.Attributes[1].Value.Trim());
						strCol.Add(node2.Attributes["ID"].Value.Trim() + ".REG", node2.Attributes["REG"].Value.Trim());
					} // BOT Version to be set to last 6 of firmware version
					else if(node2.Attributes["ID"].Value.Trim()==FirmBotVerNodeName)
                    {
						// FIRMWARE BOT VER ignores its own value and takes the last six characters
						// of the FIRMVER already stored, so FIRMVER must come earlier in the same
						// group.
						strCol.Add(node2.Attributes["ID"].Value.Trim(), strCol["FIRMVER"].Substring(strCol["FIRMVER"].Length-6));
						strCol.Add(node2.Attributes["ID"].Value.Trim() + ".REG", node2.Attributes["REG"].Value.Trim());
                    }
					else // 'normal' attribute - setting settings value to the appropriate nodes
                    {
						// TOOLCONFIG lists are upgraded. A list without the separator-and-email
						// tail gets it inserted after toolStripMap; otherwise, a list without the
						// leading toolStripBECOvHMI gets it added. Only one upgrade applies per
						// load, and Replace leaves text that lacks the expected sequence
						// unchanged.
						if(key2.Equals("TOOLCONFIG") && !node2.Attributes[1].Value.Contains("toolStripSeparator8;toolStripEmail;"))
                        {
							try
                            {
								string txt = node2.Attributes[1].Value.Replace("toolStripReclose;toolStripSeparator9;toolStripRelay;toolStripSeparator10;toolStripSetpoint;toolStripSeparator11;toolStripMap;", "toolStripReclose;toolStripSeparator9;toolStripRelay;toolStripSeparator10;toolStripSetpoint;toolStripSeparator11;toolStripMap;toolStripSeparator8;toolStripEmail;");
								strCol.Add(node2.Attributes[0].Value.Trim(), txt);
							}
							catch
							{
								strCol.Add(node2.Attributes[0].Value.Trim(), "toolStripBECOvHMI;toolStripReclose;toolStripSeparator9;toolStripRelay;toolStripSeparator10;toolStripSetpoint;toolStripSeparator11;toolStripMap;toolStripSeparator8;toolStripEmail;");
							}
						}
						else if (key2.Equals("TOOLCONFIG") && !node2.Attributes[1].Value.Contains("toolStripBECOvHMI;toolStripReclose;"))
						{
							try
							{
								string txt = node2.Attributes[1].Value.Replace("toolStripReclose;toolStripSeparator9;toolStripRelay;toolStripSeparator10;toolStripSetpoint;toolStripSeparator11;toolStripMap;toolStripSeparator8;toolStripEmail;", "toolStripBECOvHMI;toolStripReclose;toolStripSeparator9;toolStripRelay;toolStripSeparator10;toolStripSetpoint;toolStripSeparator11;toolStripMap;toolStripSeparator8;toolStripEmail;");
								strCol.Add(node2.Attributes[0].Value.Trim(), txt);
							}
							catch
							{
								strCol.Add(node2.Attributes[0].Value.Trim(), "toolStripBECOvHMI;toolStripReclose;toolStripSeparator9;toolStripRelay;toolStripSeparator10;toolStripSetpoint;toolStripSeparator11;toolStripMap;toolStripSeparator8;toolStripEmail;");
							}
						}
						else
						{
							strCol.Add(node2.Attributes[0].Value.Trim(), node2.Attributes[1].Value.Trim());
						}						
					}
				}
			}
		}
		#endregion //Output routines

		#region Save/Load Generic CCollectionBase objects
		/// <summary>
		/// Save Given CCollectionBase object to Xml File
		/// </summary>
		/// <param name="fileName">File to save to</param>
		/// <param name="objects">CCollectionBase ojbect</param>
		/// <param name="type">Type element of xml, i.e. "SP" or "SETTING"</param>
		/// <param name="id">ID element of xml, arbitrary string</param>
		/// <returns>false on error</returns>
		public static bool SaveObjects(string fileName, CCollectionBase objects, string type, string id)
		{
			try
			{
				// Save setting to FileText
                FileStream fs = null;
                // The root element is named by type and carries ID id. Nested CCollectionBase
                // entries become SETs elements.
                XmlWriter writer = CreateEncryptWriter(fileName, m_SettingPassWord, ref fs);
                OutputObjects(writer, type, id, objects);		
				writer.Flush();
				writer.Close();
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
		/// Loads a given file to the given collection of objects
		/// </summary>
		/// <param name="fileName">File to load from</param>
		/// <param name="objects">CCollectionBase ojbect</param>
		/// <param name="type">Type element of xml, i.e. "SP" or "SETTING"</param>
		/// <param name="id">ID element of xml, arbitrary string</param>
		/// <returns>false if failed to load</returns>
		public static bool LoadObjects(string fileName, CCollectionBase objects, string type, string id)
		{
			try
			{
				// load xml
				FileStream fs = null;
				// Succeeds only when the root name equals type and its first attribute equals id.
				// An XmlException, for instance unreadable decrypted data, is shown in a message
				// box; other errors just return false.
				XmlReader reader = CreateDecryptReader(fileName, m_SettingPassWord, ref fs);

				XmlDocument doc = new XmlDocument();
				doc.Load(reader);
				XmlElement el = doc.DocumentElement;
				if (el.Name.Trim() != type)
				{
					return false;
				}
				if (el.Attributes[0].Value.Trim() != id)
				{
					return false;
				}
				InputObjects(el.ChildNodes, objects);
				reader.Close();
				if (fs != null)
				{
					fs.Close();
					fs = null;
				}

			}
			catch(XmlException ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}
			catch 
			{
				return false;
			}
			return true;
		}


		/// <summary>
		/// Variant that accepts any root ID and returns it through id; the root name must still
		/// match type.
		/// </summary>
		public static bool LoadObjects(string fileName, CCollectionBase objects, string type, ref string id)
		{
			try
			{
				// load xml
				FileStream fs = null;
				XmlReader reader = CreateDecryptReader(fileName, m_SettingPassWord, ref fs);

				XmlDocument doc = new XmlDocument();
				doc.Load(reader);
				XmlElement el = doc.DocumentElement;
				if (el.Name.Trim() != type)
				{
					return false;
				}
				id = el.Attributes[0].Value.Trim();
				InputObjects(el.ChildNodes, objects);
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
		/// Variant that accepts any root and reports its name and first attribute through type and
		/// id.
		/// </summary>
		public static bool LoadObjects(string fileName, CCollectionBase objects, ref string type, ref string id)
		{
			try
			{
				// load xml
				FileStream fs = null;
				XmlReader reader = CreateDecryptReader(fileName, m_SettingPassWord, ref fs);

				XmlDocument doc = new XmlDocument();
				doc.Load(reader);
				XmlElement el = doc.DocumentElement;
				type = el.Name.Trim();
				id = el.Attributes[0].Value.Trim();
				InputObjects(el.ChildNodes, objects);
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
		/// Loads a Xml string from the given collection of objects 
		/// </summary>
		/// <param name="textObjects">String of Xml</param>
		/// <param name="objects">Collection to load into</param>
		/// <param name="type">Type of collection (Setting/Setpoints)</param>
		/// <param name="id">ID</param>
		/// <returns>false if failed to load</returns>
		public static bool LoadObjectsFromString(string textObjects, CCollectionBase objects, string type, string id)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				// Same root checks as LoadObjects, but on an unencrypted string. The return value
				// reflects only the checks and exceptions, not the result of InputObjects.
				doc.LoadXml(textObjects);
				XmlElement el = doc.DocumentElement;
				if (el.Name.Trim() != type)
				{
					return false;
				}
				if (el.Attributes[0].Value.Trim() != id)
				{
					return false;
				}
				InputObjects(el.ChildNodes, objects);
			}
			catch
			{
				return false;
			}
			return true;
		}

		#endregion //Save/Load Generic CCollectionBase objects

		#region Special processing for SEL STR file
		/// <summary>
		/// Load setpoints into Setpoints collection
		/// </summary>
		/// <param name="spsSet">Setpoints Set to populate</param>
		/// <param name="xmlSetpointsSet">setpoints xml data</param>
		/// <returns>false on error</returns>
		public static bool LoadSetpointsFromStringSDC(CSetpointsSet spsSet, string xmlSetpointsSet)
		{
			try
			{
				XmlReaderSettings rset = new XmlReaderSettings();
				rset.IgnoreComments = true;
                using (XmlReader reader = XmlReader.Create(new StringReader(xmlSetpointsSet), rset))
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(reader);

						LoadDatabaseSDC(doc, spsSet);
                    }
                }
			catch (XmlException)
			{
				return false;
			}
			return true;
        }

		/// <summary>
		/// Load Setpoints collection from xmldocument for SDC sel string only
		/// </summary>
		/// <param name="doc">xmldocument</param>
		/// <param name="spsSet">Setpoints collection</param>
		/// <returns>false on error</returns>
		protected static bool LoadDatabaseSDC(XmlDocument doc, CSetpointsSet spsSet)
		{
			try
			{
				String key;
				String key1;
				XmlElement el = doc.DocumentElement;

				// The root's first attribute is the set ID. Each non-comment child becomes a group
				// keyed "first,second" from its first two attributes, for example "5,100".
				spsSet.ID = el.Attributes[0].Value.Trim();
				
				foreach (XmlNode node in el.ChildNodes)
				{
					if (node.NodeType != XmlNodeType.Comment)
					{
						key = node.Attributes[0].Value.Trim();  // TAP value
						key1 = node.Attributes[1].Value.Trim(); // Rating Value

						key = key + ',' + key1 ;
						CSetpoints sps = spsSet.Add(key , new CSetpoints(key));
						sps.Parent = spsSet;
						// to keep the correct order, we need to parse the setpoints sequential 
						foreach (XmlNode node2 in node.ChildNodes)
						{
							if (node2.NodeType != XmlNodeType.Comment)
							{
								key = node2.Attributes[0].Value;
								CSetpoint sp = sps.Add(key , new CSetpoint());
								// Each child entry keeps its first attribute as key and its
								// second, parsed as int, as value; Max is assigned before Value.
								sp.Max = 999999999;
								sp.Value = Convert.ToInt32(node2.Attributes[1].Value);
							}
						}
					}
				}
			}
			catch
			{
				return false;  
			}
			return true;
		}

		#endregion // Special processing for SEL STR file


		#region Private implementation

		/// <summary>
		///  Output objects to Xml writer in XML document format. 
		/// This is assuming that the objects is of type CCollectionBase
		/// else we're using a call back to handle the objects.
		/// </summary>
		/// <param name="writer">Xml writer.</param>
		/// <param name="type">The element type.</param>
		/// <param name="id">The element ID.</param>
		/// <param name="objects">The CCollectionBase object.</param>
		protected static void OutputObjects(XmlWriter writer, string type, string id, CCollectionBase objects)
		{
			// Writes each entry by its runtime type. String, int and float get a V attribute;
			// arrays get numbered attributes (S0.., I0..); byte arrays become uppercase hex;
			// nested collections recurse as SETs.
			writer.WriteStartElement(type);
			writer.WriteAttributeString("ID", id);
			for (int i = 0; i < objects.Count; i++)
			{
				Object keyObj = objects[i];
				if (keyObj is string)
				{
					writer.WriteStartElement("STR");
					writer.WriteAttributeString("ID", objects.GetKey(i));
					writer.WriteAttributeString("V", (string)(keyObj));
					writer.WriteEndElement();
				}
				else if (keyObj is string[])
				{
					writer.WriteStartElement("STRs");
					writer.WriteAttributeString("ID", objects.GetKey(i));
					string[] strs = (string[])(keyObj);
					for (int j = 0; j < strs.Length; j++)
					{
						writer.WriteAttributeString("S" + j.ToString(), strs[j]);
					}
					writer.WriteEndElement();
				}
				else if (keyObj is int)
				{
					writer.WriteStartElement("INT");
			
					writer.WriteAttributeString("ID", objects.GetKey(i));
					writer.WriteAttributeString("V", ((int)(keyObj)).ToString());
					writer.WriteEndElement();
				}
				else if (keyObj is int[])
				{
					writer.WriteStartElement("INTs");
					writer.WriteAttributeString("ID", objects.GetKey(i));
					int[] ints = (int[])(keyObj);
					for (int j = 0; j < ints.Length; j++)
					{
						writer.WriteAttributeString("I" + j.ToString(), ints[j].ToString());
					}
					writer.WriteEndElement();
				}
				else if (keyObj is float)
				{
					writer.WriteStartElement("FLOAT");
					writer.WriteAttributeString("ID", objects.GetKey(i));
					writer.WriteAttributeString("V", ((float)(keyObj)).ToString("g"));
					writer.WriteEndElement();
				}
				else if (keyObj is float[])
				{
					writer.WriteStartElement("FLOATs");
					writer.WriteAttributeString("ID", objects.GetKey(i));
					float[] floats = (float[])(keyObj);
					for (int j = 0; j < floats.Length; j++)
					{
						writer.WriteAttributeString("I" + j.ToString(), floats[j].ToString("g"));
					}
					writer.WriteEndElement();
				}
				else if (keyObj is byte[])
				{
					writer.WriteStartElement("BYTEs");
					writer.WriteAttributeString("ID", objects.GetKey(i));
					byte[] bytes = (byte[])(keyObj);
					string valueStr = "";
					for (int j = 0; j < bytes.Length; j++)
					{
						// Two hex digits per byte: {0x0A, 0xFF} becomes "0AFF".
						valueStr += bytes[j].ToString("X2");
					}
					writer.WriteAttributeString("V", valueStr);
					writer.WriteEndElement();
				}
				else if (keyObj is CCollectionBase)
				{
					OutputObjects(writer, "SETs", objects.GetKey(i), (CCollectionBase)keyObj);
				}
				else if (WriteObjectsToFile != null)
				{
					// Entries of any other type are passed to WriteObjectsToFile when it is set,
					// and skipped otherwise.
					WriteObjectsToFile(writer);
				}
			}
			writer.WriteEndElement();
		}


		/// <summary>
		/// load Setting or Setpoints from Xml Collection
		/// </summary>
		/// <param name="collection">Xml collection</param>
		/// <param name="objects">CCollectionBase to load to</param>
		/// <returns> true if load is sucessfull</returns>
		protected static bool InputObjects(XmlNodeList collection, CCollectionBase objects)
		{
			foreach (XmlNode node in collection)
			{
				// The first attribute is always the key. Values are read by position, so ID must
				// come first and array items sit in attributes 1 to n.
				string key = node.Attributes[0].Value.Trim();
				switch (node.Name)
				{
					case "SETs":
						if (node.ChildNodes == null) continue;
						// An existing nested collection under the key is reused and filled
						// further.
						CCollectionBase value = (CCollectionBase)(objects[key] ?? objects.Add(key , new CCollectionBase()));
						InputObjects(node.ChildNodes, value);
						break;
					case "STRs":
						string[] strs = new string[node.Attributes.Count - 1];
						for (int j = 0; j < strs.Length; j++)
						{
							strs[j] = node.Attributes[j + 1].Value.Trim();
						}
						objects.Add(key , strs);
						break;
					case "STR":
						objects.Add(key , node.Attributes[1].Value.Trim());
						break;
					case "INT":
						objects.Add(key , (int.Parse(node.Attributes[1].Value)));
						break;
					case "INTs":
						int[] ints = new int[node.Attributes.Count - 1];
						for (int j = 0; j < ints.Length; j++)
						{
							ints[j] = int.Parse(node.Attributes[j + 1].Value);
						}
						objects.Add(key , ints);
						break;
					case "FLOAT":
						objects.Add(key , (float.Parse(node.Attributes[1].Value)));
						break;
					case "FLOATs":
						float[] floats = new float[node.Attributes.Count - 1];
						for (int j = 0; j < floats.Length; j++)
						{
							floats[j] = float.Parse(node.Attributes[j + 1].Value);
						}
						objects.Add(key , floats);
						break;
					case "BYTEs":
						// Hex pairs: "0AFF" gives {10, 255}; an odd trailing digit is ignored.
						byte[] bytes = new byte[node.Attributes[1].Value.Length / 2];
						for (int j = 0; j < bytes.Length; j++)
						{
							bytes[j] = byte.Parse(node.Attributes[1].Value.Substring(j * 2, 2), System.Globalization.NumberStyles.HexNumber);
						}
						objects.Add(key , bytes);
						break;
					default:
						// Unknown element names go to ParseObjectsFromNode. Without a handler, or
						// when it returns false, processing stops and false is returned, with
						// earlier entries already added.
						if(ParseObjectsFromNode==null || !ParseObjectsFromNode(node))
						return false;
						break;
				}
			}
			return true;
		}
		#endregion // Private implementation

		#region SOE OSC File

		/// <summary>
		/// Saves SOE and OSC Trigger settings to XML File using xmlwriter object
		/// </summary>
		/// <param name="fileName">Filename</param>
		/// <param name="triggerCollection">Setpoints</param>
		/// <param name="startElement">Element Name</param>
		/// <returns></returns>
		public static bool SaveSOEOSCTriggerFiles(string fileName, CSetpoints triggerCollection, string startElement)
		{
			try
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				FileStream fs = null;
				// Trigger files go through the encrypted writer. Errors caught inside
				// saveOSCSOECollection do not change this method's result.
				XmlWriter writer = CreateEncryptWriter(fileName, m_SettingPassWord, ref fs);
				saveOSCSOECollection(writer, triggerCollection, startElement);
				writer.Flush();
				writer.Close();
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
		/// Load and save setpoints when Save SOEs/OSCs using external writer
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="triggerCollection"></param>
		/// <param name="trigName"></param>
		/// <returns></returns>
		private static bool saveOSCSOECollection(XmlWriter writer, CSetpoints triggerCollection, string trigName)
		{
			try
			{
				FileStream fs = null;
                CSetpoints SystemCollection = CDataSet.DataSet.SetpointsSet["SYSTEM"];
                CSetpoints FactoryCollection = CDataSet.DataSet.SetpointsSet["FACTORY"];
				// LEAOPTION comes from the connected device, or else from the FACTORY LEAOPTION.W
				// setpoint. It indexes leaOptionNames below, so a value outside 0 to 6 ends in the
				// catch and false.
				int LEAOPTION = CDataSet.DataSet.DataFlow.IsConnected?CDataSet.DataSet.Device.LEAValue: FactoryCollection["LEAOPTION.W"].Value;

				writer.WriteStartElement("MAIN");
                writer.WriteStartElement("CFG");
                    writer.WriteAttributeString("ID", "SYSTEM");
                        writer.WriteStartElement("STR");
                            writer.WriteAttributeString("ID", "ID");
                            // ID is the first three characters of the firmware version; SOFTWARE
                            // below drops the first seven characters of Software_Version.
                            writer.WriteAttributeString("V", ContextStaticVaris.Firmware_Version.Substring(0,3));
                        writer.WriteEndElement();
                        writer.WriteStartElement("STR");
                            writer.WriteAttributeString("ID", "NAME");
                            writer.WriteAttributeString("V", ContextStaticVaris.Firmware_Subfolder);
                        writer.WriteEndElement();
                        string firmwareVer = CDataSet.DataSet.SetpointsSet.Settings["SYSTEM"]["FIRMVER"];
                        string firmware = ContextStaticVaris.getFormattedFirmwareVersion("D-0", firmwareVer);

                        writer.WriteStartElement("STR");
                            writer.WriteAttributeString("ID", "FIRMWARE");
                            writer.WriteAttributeString("V", firmware);
                        writer.WriteEndElement();
                        writer.WriteStartElement("STR");
                            writer.WriteAttributeString("ID", "SOFTWARE");
                            writer.WriteAttributeString("V", ContextStaticVaris.Software_Version.Substring(7));
                        writer.WriteEndElement();
                        writer.WriteStartElement("STR");
                            writer.WriteAttributeString("ID", "SN");
                            writer.WriteAttributeString("V", ContextStaticVaris.UnitSerialNumber);
                        writer.WriteEndElement();
                        writer.WriteStartElement("STR");
                            writer.WriteAttributeString("ID", "USER1");
                            writer.WriteAttributeString("V", "");
                        writer.WriteEndElement();
                        writer.WriteStartElement("STR");
                            writer.WriteAttributeString("ID", "USER2");
                            writer.WriteAttributeString("V", "");
                        writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteStartElement("DATA");
                    writer.WriteStartElement("SYSTEM");
                        AddSystemSettings(writer, "NOMFREQ", (ContextStaticVaris.Nominal_Freq60HZ ? "60":"50"), "Hz" );
                        string[] ctSecondNames = { "1A", "5A", "5mA" };
                        // phctrat indexes the three CT names and sefvalue indexes the six SEF
                        // names; an index outside either array ends in the catch and false.
                        AddSystemSettings(writer, "CTSECOND", ctSecondNames[ContextStaticVaris.phctrat], "");
                        AddSystemSettings(writer, "NOMVOLT", SystemCollection["NOMVOLT"].Value.ToString(), "V" );
                        AddSystemSettings(writer, "NOMCURR", SystemCollection["NOMCURR"].Value.ToString(), "A" );
                        string[] sefNames = { "1A", "5A", "200mA", "50mA", "10mA", "1mA" };
                        AddSystemSettings(writer, "SEFENABLE", sefNames[ContextStaticVaris.sefvalue], "" );
                        AddSystemSettings(writer, "BREAKOPTYPE", SystemCollection["BREAKOPTYPE"].Value.ToString(), "" );
                        AddSystemSettings(writer, "VTCONFIG", "", "" );
                        AddSystemSettings(writer, "DEFACTSET", "", "" );
                        // PHROTA 0 is written as ABC and any other value as ACB.
                        AddSystemSettings(writer, "PHROTA", ( (SystemCollection["PHROTA"].Value != 0) ? "ACB": "ABC"), "" );
                        AddSystemSettings(writer, "CONFIGUNIT", SystemCollection["CONFIGUNIT"].Value.ToString(), "" );
                        AddSystemSettings(writer, "PHCTRATIO.I", SystemCollection["PHCTRATIO.I"].Value.ToString(), "" );
                        AddSystemSettings(writer, "GNDCTRATIO", SystemCollection["GNDCTRATIO"].Value.ToString(), "" );
                        AddSystemSettings(writer, "PHPTRATIO.V", SystemCollection["PHPTRATIO.V"].Value.ToString(), "" );
                        AddSystemSettings(writer, "TIME ZONE", "", "" );
                        AddSystemSettings(writer, "RTC DAYLIGHT SAVING", "", "" );
                        AddSystemSettings(writer, "Current Profile", "", "" );
                        string[] leaOptionNames = { "VT", "L4", "X4", "H6", "L6", "X6", "H4" };
                        AddSystemSettings(writer, "LEAOPTION", leaOptionNames[LEAOPTION], "" );
                        AddSystemSettings(writer, "LEA_PRINOMVOL", CDataSet.DataSet.SetpointsSet["LEACONFIG"]["LEA_PRINOMVOL"].Value.ToString(), "V,pri" );
                        AddSystemSettings(writer, "Bushing Assignment", "", "" );
                        AddSystemSettings(writer, "Bushing AssignmentZ", "", "" );
                        AddSystemSettings(writer, "LEA_ORIENTVOLT", "", "" );
                        AddSystemSettings(writer, "POLECONFIG", SystemCollection[CDeviceBase.PoleEnableSpID].Value.ToString(), "" );
                    writer.WriteEndElement();
                    // The trigger section is named by trigName. A 32-bit setpoint writes one S
                    // element with Value32, and the setpoint after it is skipped.
                    writer.WriteStartElement(trigName);
                        bool skip = false;
                        foreach (CSetpoint sp in triggerCollection)
                        {
                            if (skip)
                            {
                                skip = false;
                            }
                            else
                            {
                                skip = sp.Is32Sp;
                                writer.WriteStartElement("S");
                                    writer.WriteAttributeString("N", sp.ID);
                                    writer.WriteAttributeString("V", sp.Value32.ToString());
                                writer.WriteEndElement();
                            }
                        }
                    writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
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


        private static void AddSystemSettings(XmlWriter writer, string id, string val, string unit)
        {
			// Each entry is an STR element with ID, V and U (unit); several entries above are
			// written with empty values.
			writer.WriteStartElement("STR");
			writer.WriteAttributeString("ID", id);
			writer.WriteAttributeString("V", val);
			writer.WriteAttributeString("U", unit);
			writer.WriteEndElement();
		}
        #endregion SOE OSC File

        #region Save Roles
        /// <summary>
        /// Saves the template data.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static bool SaveTemplateData(string fileName)
        {
            try
            {
                FileStream fs = null;
                // Role templates are encrypted with the settings password; saveTemplateCollection
                // writes the content.
                XmlWriter writer = CreateEncryptWriter(fileName, m_SettingPassWord, ref fs);
                saveTemplateCollection(writer);
                writer.Flush();
                writer.Close();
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
        /// Saves the template collection.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <returns></returns>
        private static bool saveTemplateCollection(XmlWriter writer)
        {
            try
            {
                FileStream fs = null;

                // Writes one Role per entry in ContextStaticVaris.RBSMS: user name, password and
                // enabled flag as 0 or 1, then its password history. Functions, Menus and Settings
                // follow only when s.Equals("Administrator") returns false.
                writer.WriteStartElement("RBSMS");
                foreach (CAccessRoles s in ContextStaticVaris.RBSMS)
                {
                    writer.WriteStartElement("Role");
                    writer.WriteAttributeString("UserName", s.UserName);
                    writer.WriteAttributeString("Password", s.Password);
                    writer.WriteAttributeString("IsRoleEnabled", (Convert.ToInt16(s.IsRoleEnabled)).ToString());
                    writer.WriteStartElement("LastPasswords");
                    for (int j = 0; j < s.AccessLastPasswords.Count; j++)
                    {
                        writer.WriteStartElement("LP");
                        writer.WriteAttributeString("Index", s.AccessLastPasswords[j].Index);
                        writer.WriteAttributeString("Password", s.AccessLastPasswords[j].Password);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    
                    if (s.Equals("Administrator") == false)
                    {
                        writer.WriteStartElement("Functions");
                        for (int i = 0; i < s.AccessFunctions.Count; i++)
                        {
                            writer.WriteStartElement("FN");
                            writer.WriteAttributeString("ID", s.AccessFunctions[i].Name);
                            writer.WriteAttributeString("Element", s.AccessFunctions[i].Element);
                            writer.WriteAttributeString("Permission", s.AccessFunctions[i].Permission);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();

                        writer.WriteStartElement("Menus");
                        for (int i = 0; i < s.AccessMenus.Count; i++)
                        {
                            writer.WriteStartElement("MN");
                            writer.WriteAttributeString("Name", s.AccessMenus[i].Name);
                            writer.WriteAttributeString("Text", s.AccessMenus[i].Text);
                            writer.WriteAttributeString("Tag", s.AccessMenus[i].Tag);
                            writer.WriteAttributeString("Permission", s.AccessMenus[i].Permission);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();

                        writer.WriteStartElement("Settings");
                        for (int i = 0; i < s.AccessSettings.Count; i++)
                        {
                            writer.WriteStartElement("ST");
                            writer.WriteAttributeString("Name", s.AccessSettings[i].Name);
                            writer.WriteAttributeString("Permission", s.AccessSettings[i].Permission);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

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
        #endregion Save Roles


        /// <summary>
        ///	Save XML file with password
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="passWord">Password for encryption</param>
        /// <param name="fs">fileStream</param>
        /// <returns></returns>
        public static XmlWriter CreateEncryptWriter(string fileName, string passWord, ref FileStream fs)
        {
            try
            {
                XmlTextWriter writer;

                // A password of at least five characters turns on encryption: a new file is
                // created, and DES in ECB mode with zero padding takes the password's ASCII bytes
                // as key and IV. The DES provider accepts only 8-byte keys. A shorter or null
                // password writes plain XML and leaves fs null.
                if (passWord != null && passWord.Length >= 5)
                {
                    // Encrypt before save
                    // Initialize FileStream and cryto object for encrypted writing
                    fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                    DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
                    cryptoProvider.Mode = CipherMode.ECB;
                    cryptoProvider.Padding = PaddingMode.Zeros;
                    cryptoProvider.Key = Encoding.ASCII.GetBytes(passWord);
                    cryptoProvider.IV = Encoding.ASCII.GetBytes(passWord);
                    // The caller closes the writer first, which flushes the last cipher block
                    // through the CryptoStream, and only then closes fs.
                    writer = new XmlTextWriter(new CryptoStream(fs, cryptoProvider.CreateEncryptor(), CryptoStreamMode.Write), Encoding.UTF8);
                }
                else
                {
                    writer = new XmlTextWriter(fileName, Encoding.UTF8);
                }

                writer.Formatting = Formatting.Indented; // Just for readability, maybe better to set it to formatting.none
                writer.Indentation = 2;
                return writer;
            }
            catch
            {
                throw;
            }
        }


		/// <summary>
		/// Read XML file with password
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <param name="passWord">Password for decryption</param>
		/// <param name="fs">fileStream</param>
		/// <returns></returns>
		public static XmlReader CreateDecryptReader(string fileName, string passWord ,ref FileStream fs)
		{
			try
			{
				XmlReaderSettings rset = new XmlReaderSettings();
				rset.IgnoreComments = true;
				// A password of four or more characters opens the file through a DES decryptor set
				// up as in CreateEncryptWriter. Setting XmlResolver to null stops external
				// resources from being fetched, and comments are dropped.
				if (passWord != null && passWord.Length >= 4)
				{
					// Create decrypted reader from file
					fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
					DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
					cryptoProvider.Mode = CipherMode.ECB;
					cryptoProvider.Padding = PaddingMode.Zeros;
					cryptoProvider.Key = Encoding.ASCII.GetBytes(passWord);
					cryptoProvider.IV = Encoding.ASCII.GetBytes(passWord);
					XmlTextReader textReader = new XmlTextReader(new CryptoStream(fs, cryptoProvider.CreateDecryptor(), CryptoStreamMode.Read));
					textReader.XmlResolver = null;
					return XmlReader.Create(textReader, rset);
				}
				else
				{
					// Otherwise the file is read as plain XML, and fs stays null.
					return XmlReader.Create(fileName, rset);
				}
			}
			catch
			{
				throw;
			}
		}


		/// <summary>
		/// if a file size is odd, we should adjust it to even
		/// </summary>
		/// <param name="filename">filename</param>
		/// <returns>adjusted filename</returns>
		public static string evenFileSize(string filename, FileInfo fi = null)
        {
            // Makes a file's length even. An odd non-.bin file gets one space and an empty one two
            // spaces. A one-byte .bin file gets a NUL byte; other odd or empty .bin files are left
            // as they are.
            FileInfo info = fi!=null? fi :new FileInfo(filename);
            if(info.Length==0 || (info.Length & 1) != 0 )
            {
				try
				{
					if (filename.ToLower().EndsWith(".bin"))
					{
						if (info.Length == 1)
						{
							File.AppendAllText(filename, "\0");
						}
					}

                    else
					{
						File.AppendAllText(filename, (info.Length == 0 ? "  " : " "));
					}
				}
				catch
                {
                    // If appending fails and no FileInfo was passed in, the file is copied to a
                    // temp file, which is padded instead and whose path is returned. The inner
                    // call receives the original's FileInfo, so it does not recurse again.
                    if(fi==null)
                    {
                        string tempfile = Path.GetTempFileName();
                        File.Copy(filename, tempfile,true);
                        evenFileSize(tempfile, info);
                        filename = tempfile;
                    }
                }
            }
            return filename;
        }


		/// <summary>
		/// Returns a CSetpoints collection with the IO.LED calibration setpoints from "CalibMagn Ch0"
		/// through "CalibOffset Ch9_1_50", followed by the 50 Hz and 60 Hz calibration checksums.
		/// </summary>
		/// <returns>calibration setpoint collection</returns>
		public static CSetpoints getCalibrationsSetpoints()
        {
			CSetpoints calibSps = null;
            
			try
            {
				// Copies a contiguous run from the calibration group, from the first named
				// setpoint through the last one inclusive, in collection order. If the last one is
				// never found, the run goes to the end; if the first is never found, only the
				// checksums are added. Missing groups give null, as does any exception.
				CSetpoints ioBoard = CDataSet.DataSet.SetpointsSet["CALIB.IO.LED-FACTORY"]; //the io.led calibration setpoints
				CSetpoints factorySps = CDataSet.DataSet.SetpointsSet["FACTORY"];
				if (ioBoard != null && factorySps != null)
				{
					calibSps = new CSetpoints("Calibration");
                    string first = "CalibMagn Ch0";
					string lastReal = "CalibOffset Ch9_1_50";
					bool addAll = false;

					foreach (CSetpoint writeOut in ioBoard)
					{
						if (!addAll && writeOut.ID == first) // find the first setpoint to be added.
							addAll = true;
						if (addAll)
						{
							calibSps.Add(writeOut.ID, writeOut);
							if (writeOut.ID == lastReal) // stop after adding the last real setpoint
								break;
						}
					}

					// The two FACTORY checksum setpoints always follow the run; if either is
					// missing, the catch returns null.
					calibSps.Add(factorySps["CAL Checksum Fact_50"].ID, factorySps["CAL Checksum Fact_50"]);
					calibSps.Add(factorySps["CAL Checksum Fact_60"].ID, factorySps["CAL Checksum Fact_60"]);
				}
			}
            catch
            {
				return null;
            }
            return calibSps;
        }


		/// <summary>
		/// Returns the file name for the calibration file: Device Name-Serial Number-YYMMDD.cal
		/// </summary>
		/// <returns>file name for file that will be written. </returns>
		public static string getCalibXMLFileName()
        {
			DateTime date = DateTime.Now;
			// The date part uses the machine's local clock in yyMMdd form.
			return string.Format("{0}-{1}-{2}.cal", CDataSet.DataSet.Device.DeviceName,ContextStaticVaris.UnitSerialNumber,date.ToString("yyMMdd"));
		}


		/// <summary>
		/// Saves the calibration setpoints to a calibration xml file.
		/// </summary>
		/// <param name="calibSet">Calibration setpoints.</param>
		/// <param name="FileName">File to write.</param>
		/// <returns>false on error</returns>
		public static bool saveCalibrationXML(CSetpoints calibSet, string FileName)
		{
			try
			{
				// Calibration files are written as plain XML, matching readCalibrationPoints,
				// which reads them without a password.
				XmlTextWriter writer = new XmlTextWriter(FileName, Encoding.UTF8);
				writer.Formatting = Formatting.Indented; // Just for readability, maybe better to set it to formatting.none
				writer.Indentation = 2;

				writer.WriteStartElement("CALIBDATA");
				writer.WriteAttributeString("ID", "CALIBRATION");

				writer.WriteStartElement("SYSTEM");
				writer.WriteAttributeString("ID" , "SERNO");
				writer.WriteAttributeString("VALUE" , ContextStaticVaris.UnitSerialNumber);
				writer.WriteEndElement();

				writer.WriteStartElement("SYSTEM");
				writer.WriteAttributeString("ID", "FREQ");
				writer.WriteAttributeString("VALUE", (ContextStaticVaris.Nominal_Freq60HZ) ? "60" : "50");
				writer.WriteEndElement();

				writer.WriteStartElement("SYSTEM");
				writer.WriteAttributeString("ID", "FWVER");
				writer.WriteAttributeString("VALUE", ContextStaticVaris.Firmware_Version);
				writer.WriteEndElement();

				writer.WriteStartElement("SYSTEM");
				writer.WriteAttributeString("ID", "LEAOPTION");
				writer.WriteAttributeString("VALUE", CDataSet.DataSet.Device.LEAValue.ToString());
				writer.WriteEndElement();

				// A 32-bit setpoint writes one CALIB element and skips the setpoint after it.
				// VALUE is the setpoint's ToString output, and readCalibrationPoints skips values
				// that do not parse as int or uint.
				bool skip = false;
				foreach (CSetpoint writeOut in calibSet)
				{
					if (skip)
						skip = false;
					else
					{
						skip = writeOut.Is32Sp;
						writer.WriteStartElement("CALIB");
						writer.WriteAttributeString("ID", writeOut.ID);
						writer.WriteAttributeString("VALUE", writeOut.ToString());
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
				writer.Flush();
				writer.Close();
			}
			catch
			{
				CMessages.ShowErrorMessage("Error in creating the Calibration File", "");
				return false;
			}
			
			return true;
		}


	}
}
