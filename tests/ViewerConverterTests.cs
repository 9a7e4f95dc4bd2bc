/*
 * Exercises the converters and viewer forms on small synthetic inputs. Each test writes binary or
 * XML data into temp files sharing a per-instance prefix, runs a converter or opens a form, and
 * checks the output file, list rows or message texts. Dialogs.Answer receives the paths the file
 * dialogs should yield, and the list it returns is compared with the expected messages.
 * ConvertFiles reaches a private FormMain method through reflection. The constructor installs a
 * device on the shared CDataSet, and Dispose deletes every temp file with the prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Common;
using DeviceDataSet;
using S7679_Module;
using Xunit;

namespace Tests
{
	public class ViewerConverterTests : IDisposable
	{
		// Files sit straight in the temp folder: Mono's file dialogs reopen the last folder used,
		// which must still exist for later tests.
		readonly string m_Id = "viewer-" + Guid.NewGuid().ToString("N") + "-";

		/// <summary>
		/// For example, P("soe_01.xml") gives the temp folder joined with
		/// "viewer-&lt;guid&gt;-soe_01.xml".
		/// </summary>
		string P(string name) { return Path.Combine(Path.GetTempPath(), m_Id + name); }

		public ViewerConverterTests()
		{
			// CDataSet.DataSet is static and outlives a single test, so it is created only when
			// absent, but the device is replaced every time.
			if (CDataSet.DataSet == null) CDataSet.CreateInstance();
			CDataSet.DataSet.Device = new CDevice(150, "M-7679");
		}

		/// <summary>
		/// Files that the code under test writes beside the inputs, such as soe_01_converted.SOE,
		/// share the prefix and are removed too.
		/// </summary>
		public void Dispose() { foreach (string f in Directory.GetFiles(Path.GetTempPath(), m_Id + "*")) File.Delete(f); }

		/// <summary>
		/// The bare FIRMWARE value and the dotted SOFTWARE value feed
		/// ReplaceVersions_FormatsBareVersionsOnly. The TRIP and CLOSE triggers are what the SOE
		/// view names events by.
		/// </summary>
		const string Config = "<MAIN><CFG ID=\"SYSTEM\"><STR ID=\"NAME\" V=\"M-7679\"/><STR ID=\"FIRMWARE\" V=\"347031502\"/><STR ID=\"SOFTWARE\" V=\"03.15.02\"/></CFG>"
			+ "<DATA><SYSTEM><STR ID=\"NOMFREQ\" V=\"60\" U=\"Hz\"/></SYSTEM><SOETRIGGERS><S N=\"TRIP\" V=\"1\"/><S N=\"CLOSE\" V=\"1\"/></SOETRIGGERS></DATA></MAIN>";

		string Write(string name, byte[] data) { string f = P(name); File.WriteAllBytes(f, data); return f; }

		// Records of (seconds, ms, event/phase) followed by extra bytes each.
		static byte[] Records(params object[][] records)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			foreach (object[] r in records)
			{
				// Each value is cast to int first because a boxed int can only be unboxed to int,
				// and a direct (uint) cast would throw. The header is 8 bytes: a 4-byte second
				// count followed by two 2-byte values.
				w.Write((uint)(int)r[0]); w.Write((ushort)(int)r[1]); w.Write((ushort)(int)r[2]);
				// A float adds 4 bytes and any other value adds a 2-byte short, so {0, 0, 1, 50f,
				// 0.01f} makes a 16-byte record.
				foreach (object x in r.Skip(3)) if (x is float) w.Write((float)x); else w.Write((short)(int)x);
			}
			return ms.ToArray();
		}

		static string ConvertFiles(string dataExt, string outExt)
		{
			// GetUninitializedObject skips the constructor, so no window or controls are built
			// before the private method is invoked.
			object main = FormatterServices.GetUninitializedObject(typeof(Main.FormMain));
			// The arguments are the config dialog filter, the data file extension and the output
			// extension. The result is the output path, or "" when no data file matches.
			return (string)typeof(Main.FormMain).GetMethod("ConvertFiles", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { "Config File (*.xml)|*.xml", dataExt, outExt });
		}

		/// <summary>
		/// The text of the first column is included, so index 0 is the item's own text.
		/// </summary>
		static string[] Row(ListView list, int i) { return list.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray(); }

		[Fact]
		public void FtpConverter_JoinsConfigAndData_ViewersListTheEvents()
		{
			string xml = Write("soe_01.xml", Encoding.UTF8.GetBytes(Config));
			Write("soe_01.dat", Records(new object[] { 86400, 250, 1 }, new object[] { 86401, 5, 7 }));
			// The .tse input is a byte copy of the .dat, so both conversions read the same two
			// records.
			File.Copy(P("soe_01.dat"), P("soe_01.tse"));
			string soe = null;
			List<string> messages = Dialogs.Answer(() => soe = ConvertFiles("dat", "SOE"), new[] { xml });
			Assert.Equal(new[] { "The SOE file has been converted successfully!" }, messages);
			Assert.Equal(P("soe_01_converted.SOE"), soe);
			using (FormSOEView view = new FormSOEView(soe, false))
			{
				// 86400 s is one day after the epoch, giving 01/02/1970. The 250 ms appear as
				// .250, and event 1 is listed as CLOSE.
				Assert.Equal(new[] { "1", "01/02/1970 00:00:00.250", "CLOSE" }, Row(view.List, 0));
				// 86401 s plus 5 ms gives 00:00:01.005, and event 7 has no trigger name, so it
				// shows as "Event 7".
				Assert.Equal(new[] { "2", "01/02/1970 00:00:01.005", "Event 7" }, Row(view.List, 1));
				Assert.Equal("M-7679  D-0347V03.15.02  SN ", view.Info.Text);
			}
			string tse = null;
			Dialogs.Answer(() => tse = ConvertFiles("tse", "TSE"), new[] { xml });
			using (Form79MonitorFileMode view = new Form79MonitorFileMode(tse))
				Assert.Equal("755", Row(view.List, 1)[3]);
		}

		[Fact]
		public void FtpConverter_MissingDataFileIsReported()
		{
			string xml = Write("flt_01.xml", Encoding.UTF8.GetBytes(Config));
			string result = null;
			List<string> messages = Dialogs.Answer(() => result = ConvertFiles("flt", "flt"), new[] { xml });
			Assert.Equal("", result);
			Assert.Equal(new[] { "Unable to find matching flt file for " + xml }, messages);
		}

		[Fact]
		public void ReplaceVersions_FormatsBareVersionsOnly()
		{
			XMLreader reader = new XMLreader();
			// Stripping the dots leaves both version values bare.
			reader.replaceversions(Encoding.UTF8.GetBytes(Config.Replace("03.15.02", "031502")));
			string cfg = Encoding.UTF8.GetString(reader.buffercfg);
			Assert.Contains("V=\"D-0347V03.15.02\"", cfg);
			Assert.Contains("V=\"03.15.02\"", cfg);
			Assert.EndsWith("</MAIN>", cfg);
			// Running it again on an already formatted buffer must change nothing.
			reader.replaceversions(reader.buffercfg);
			Assert.Equal(cfg, Encoding.UTF8.GetString(reader.buffercfg));
			Assert.ThrowsAny<Exception>(() => reader.replaceversions(Encoding.UTF8.GetBytes("<OTHER/>")));
			// A lone 8-byte record with no config ahead of it yields -1.
			Assert.Equal(-1, reader.ReadConvertedFile(Records(new object[] { 1, 2, 3 })));
		}

		[Fact]
		public void SoeViewer_OpensAndReportsAFileThatIsNotOne()
		{
			string bad = Write("bad.flt", Encoding.UTF8.GetBytes(Config + "xyz"));
			bool opened = false;
			// The callback sees each form that opens. The first time, it clicks the form's only
			// button inside its only panel, queued through BeginInvoke so the click runs once the
			// form is running. Any later time, it closes the form.
			List<string> messages = Dialogs.Answer(() => FormSOEView.ShowForm(null, true), new[] { bad }, f =>
			{
				if (opened) { f.Close(); return; }
				opened = true;
				f.BeginInvoke((Action)f.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single().PerformClick);
			});
			Assert.Equal(new[] { bad + " is not a valid FLT file." }, messages);
		}

		// An .OSC with IA (a = 0.5 A), VA (a = 2 V) and 3 digital channels, 4 samples at 960/s.
		static byte[] Osc()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			// Header: 2 analog and 3 digital channels, 60 Hz, 960 samples/s, 4 samples, start
			// 86400 s + 500 ms, then 2, which the test reads back as a trip time 2 ms after the
			// start.
			w.Write((ushort)2); w.Write((ushort)3); w.Write((ushort)60); w.Write((ushort)960); w.Write(4u); w.Write(86400u); w.Write((ushort)500); w.Write(2u);
			foreach (string[] ch in new[] { new[] { "IA", "A", "0.5" }, new[] { "VA", "V", "2" } })
			{
				// Each analog definition is a 16-byte name, an 8-byte unit and a float scale,
				// which makes 28 bytes.
				w.Write(Encoding.ASCII.GetBytes(ch[0].PadRight(16, '\0'))); w.Write(Encoding.ASCII.GetBytes(ch[1].PadRight(8, '\0'))); w.Write(float.Parse(ch[2]));
			}
			foreach (string d in new[] { "TRIP", "CLOSE", "52A" }) w.Write(Encoding.ASCII.GetBytes(d.PadRight(16, '\0')));
			// Row r holds IA = 100·r, VA = -r and a digital word that is 1 only for rows 2 and 3.
			for (short r = 0; r < 4; r++) { w.Write((short)(100 * r)); w.Write((short)-r); w.Write((ushort)(r > 1 ? 1 : 0)); }
			return ms.ToArray();
		}

		[Fact]
		public void OscConverter_WritesComTradeThatCommonReadsBack()
		{
			string cfg = P("rec.cfg");
			Assert.True(new FormOSCRetrieve().createComTrade(cfg, Osc(), 0));
			CComTrade c = new CComTrade(true);
			Assert.True(c.OpenFile(cfg), c.ErrorMessage);
			Assert.Equal(new object[] { 2, 3, 60f, 960, 4, "BINARY" }, new object[] { c.AnalogChannelCount, c.DigitalChannelCount, c.Frequency, c.SampleRate, c.RecordCount, c.FileType });
			Assert.Equal("1,IA,,,A,0.5,0,0,-32767,32767,1,1,P", c.AnalogChannels[0]);
			Assert.Equal("3,52A,,,0", c.DigitalChannels[2]);
			Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 0, 500), c.StartTime.DateTime);
			Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 0, 502), c.TripTime.DateTime);
			byte[] dat = c.ReadBinaryDataFile();
			// Each binary COMTRADE record is 14 bytes: a sample number, a timestamp, two analog
			// shorts and one digital word.
			Assert.Equal(4 * 14, dat.Length);
			// Offset 42 is the fourth record (3·14). Its timestamp, 3125, is 3 samples at 960/s,
			// which is 0.003125 s in µs, and its values are 300, -3 and 1.
			Assert.Equal(new object[] { 4u, 3125u, (short)300, (short)-3, (ushort)1 }, new object[] { BitConverter.ToUInt32(dat, 42), BitConverter.ToUInt32(dat, 46), BitConverter.ToInt16(dat, 50), BitConverter.ToInt16(dat, 52), BitConverter.ToUInt16(dat, 54) });
			// A nonzero frequency argument overrides the header's 60 Hz.
			Assert.True(new FormOSCRetrieve().createComTrade(cfg, Osc(), 50));
			Assert.True(c.OpenFile(cfg) && c.Frequency == 50);
			// Cutting the input to 70 bytes ends it inside the analog definitions, so the
			// conversion fails.
			Assert.False(new FormOSCRetrieve().createComTrade(cfg, Osc().Take(70).ToArray(), 0));
		}

		/// <summary>
		/// Ia is a 2-byte value divided by 10, and Count is a 4-byte value with no divisor.
		/// </summary>
		const string Sdc = "<?xml version=\"1.0\"?><SDC ID=\"METERING\"><COL ID=\"Ia\" U=\"A\"><P ID=\"SIZE\" V=\"2\"/><P ID=\"DIV\" V=\"10\"/></COL><COL ID=\"Count\" U=\"\"><P ID=\"SIZE\" V=\"4\"/></COL></SDC>";

		[Fact]
		public void MeteringCsv_OneRowPerRecordWithTheDefinitionsColumns()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(Encoding.ASCII.GetBytes(Sdc));
			// Each record is a 4-byte second count followed by the columns: 60 s becomes 00:01:00
			// and -125/10 becomes -12.5.
			w.Write(60u); w.Write((short)-125); w.Write(7);
			w.Write(120u); w.Write((short)50); w.Write(100000);
			string sdc = Write("met.sdc", ms.ToArray()), csv = P("met.csv");
			List<string> messages = Dialogs.Answer(() => new SDCFileConvert().ConvertSDCFile(), new[] { sdc, csv });
			Assert.Equal(new[] { "The metering file has been converted successfully!" }, messages);
			Assert.Equal(new[] { "Time,Ia (A),Count", "1970-01-01 00:01:00,-12.5,7", "1970-01-01 00:02:00,5,100000" }, File.ReadAllLines(csv));
			// Twelve zero bytes contain no SDC text.
			Assert.Contains("holds no SDC definition", SDCFileConvert.Convert(Write("x.sdc", new byte[12]), csv));
			// Dropping the last byte leaves the second record incomplete.
			Assert.Contains("whole record", SDCFileConvert.Convert(Write("y.sdc", ms.ToArray().Take((int)ms.Length - 1).ToArray()), csv));
			Assert.Contains("no valid SIZE", SDCFileConvert.Convert(Write("z.sdc", Encoding.ASCII.GetBytes(Sdc.Replace("V=\"4\"", "V=\"3\""))), csv));
		}

		[Fact]
		public void PqViewer_PlacesEventsAgainstTheCurve()
		{
			// Each record is a 16-byte record from Records: the third field is read back as the
			// phase, and the two floats are a magnitude and a duration.
			string pq = Write("ev.pq", Records(new object[] { 0, 0, 1, 50f, 0.01f }, new object[] { 0, 0, 2, 50f, 1f }, new object[] { 0, 0, 0, 115f, 0.2f }));
			using (FormCBEMAEvents view = new FormCBEMAEvents())
			{
				Assert.True(view.LoadFile(pq));
				Assert.Equal(new[] { "Within", "Outside", "Within" }, Enumerable.Range(0, 3).Select(i => Row(view.List, i)[5]));
				Assert.Equal("C", Row(view.List, 1)[2]);
				// 15 bytes is one short of a single 16-byte record.
				List<string> messages = Dialogs.Answer(() => view.LoadFile(Write("bad.pq", new byte[15])), new string[0]);
				Assert.Equal(new[] { P("bad.pq") + " is not a valid PQ file." }, messages);
			}
			// Limit reads a curve at a duration: for example, Upper gives 200 at 0.001 s and 110
			// at 1000 s, and Lower gives 0 at 0.01 s.
			Assert.Equal(new[] { 200f, 120f, 110f, 0f, 70f, 90f }, new[] { FormCBEMAEvents.Limit(FormCBEMAEvents.Upper, 0.001f), FormCBEMAEvents.Limit(FormCBEMAEvents.Upper, 0.1f),
				FormCBEMAEvents.Limit(FormCBEMAEvents.Upper, 1000), FormCBEMAEvents.Limit(FormCBEMAEvents.Lower, 0.01f), FormCBEMAEvents.Limit(FormCBEMAEvents.Lower, 0.1f), FormCBEMAEvents.Limit(FormCBEMAEvents.Lower, 20) });
		}

		[Fact]
		public void FirmwareUpdateLog_ShowsTheChosenText()
		{
			string log = P("update.txt");
			File.WriteAllText(log, "Update started\r\nUpdate done");
			// The log text must appear unchanged, including its CRLF line break.
			using (FormDisplayAuditLog view = new FormDisplayAuditLog(log, false, 0, false, true))
				Assert.Equal("Update started\r\nUpdate done", view.LogText.Text);
		}
	}
}
