/*
 * Tests for the Common library, run against recordings made on the spot. Write builds a COMTRADE
 * pair, a .cfg text file and a binary .dat, in a temporary folder that each test instance creates
 * in its constructor and deletes in Dispose. The tests read recordings back through CComTrade,
 * stitch two of them with CStichFile, compute harmonics from pinned samples, and drive the
 * harmonics and rename windows through CUtility. Modal dialogs are answered by Dialogs.Answer,
 * which supplies file paths in order and collects message-box texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Common;
using Xunit;

namespace Tests
{
	public class CommonTests : IDisposable
	{
		/// <summary>
		/// A fresh GUID keeps each instance's folder apart; xUnit makes a new instance for every
		/// test, so Dispose removes only that test's files.
		/// </summary>
		readonly string m_Dir = Path.Combine(Path.GetTempPath(), "common-" + Guid.NewGuid().ToString("N"));

		public CommonTests() { Directory.CreateDirectory(m_Dir); }

		public void Dispose() { Directory.Delete(m_Dir, true); }

		/// <summary>
		/// 960 samples/s over 60 Hz gives 16 samples per cycle, hence r / 16. The peak 10000 * sqrt
		/// 2 ≈ 14142 becomes 141.42 A with the 0.01 channel factor, which is 100 A rms; r = 2 gives
		/// 10000 and r = 4 gives 14142.
		/// </summary>
		static short Sine(int r) { return (short)Math.Round(10000 * Math.Sqrt(2) * Math.Sin(2 * Math.PI * r / 16)); }

		// A BINARY recording, 60 Hz at 960 samples/s: IA is a 100 A rms sine (a = 0.01), the second
		// analog channel is 0, and the digital word is 1 after record 50.
		string Write(string name, string start, int records, string second = "IB", string type = "BINARY")
		{
			string cfg = Path.Combine(m_Dir, name + ".cfg");
			// The config lines are, in order: station, total channel count with analog and digital
			// counts, two analog channels, one digital channel, line frequency, one sample rate
			// with its last sample number, start and trigger time, file type and time multiplier.
			// The total 3 must equal 2A plus 1D.
			File.WriteAllText(cfg, "DEV1,1,1999\r\n3,2A,1D\r\n1,IA,A,,A,0.01,0,0,-32767,32767,1,1,P\r\n2," + second
				+ ",B,,A,0.01,0,0,-32767,32767,1,1,P\r\n1,TRIP,,,0\r\n60\r\n1\r\n960," + records + "\r\n" + start + "\r\n" + start
				+ "\r\n" + type + "\r\n1\r\n");
			// The .dat takes the .cfg's base name. Each record is 14 bytes: Int32 sample number,
			// Int32 timestamp, Int16 IA, Int16 second channel and UInt16 digital word; the tests
			// use 14 as the record size.
			using (BinaryWriter w = new BinaryWriter(File.Create(Path.ChangeExtension(cfg, "dat"))))
			{
				for (int r = 0; r < records; r++)
				{
					// r * 1042 µs approximates the 1041.67 µs spacing of 960 samples/s.
					w.Write(r); w.Write(r * 1042); w.Write(Sine(r)); w.Write((short)0); w.Write((ushort)(r > 50 ? 1 : 0));
				}
			}
			return cfg;
		}

		[Fact]
		public void ComTrade_ReadsBinaryRecording()
		{
			CComTrade c = new CComTrade(true);
			Assert.True(c.OpenFile(Write("rec", "14/12/2026,10:00:00.000", 100)));
			Assert.Equal(new[] { "1,IA,A,,A,0.01,0,0,-32767,32767,1,1,P", "2,IB,B,,A,0.01,0,0,-32767,32767,1,1,P" }, c.AnalogChannels);
			Assert.Equal("1,TRIP,,,0", c.DigitalChannels.Single());
			Assert.Equal(new object[] { 60f, 960, 100, "BINARY" }, new object[] { c.Frequency, c.SampleRate, c.RecordCount, c.FileType });
			// The start field is read day first.
			Assert.Equal(new DateTime(2026, 12, 14, 10, 0, 0), c.StartTime.DateTime);
			// 500 ms at 960 samples/s is 0.5 * 960 = 480 samples.
			Assert.Equal(480, c.GetPosition(c.StartTime.DateTime.AddMilliseconds(500)));
			// 100 records of 14 bytes give 1400 bytes.
			Assert.Equal(100 * 14, c.ReadBinaryDataFile().Length);
		}

		[Fact]
		public void ComTrade_RefusesBadFiles()
		{
			// The .cfg declares ASCII while the .dat is binary, so opening must fail.
			Assert.False(new CComTrade(true).OpenFile(Write("ascii", "14/12/2026,10:00:00.000", 10, "IB", "ASCII")));
			string cfg = Write("counts", "14/12/2026,10:00:00.000", 10);
			// A total of 4 no longer equals 2 analog plus 1 digital, so opening fails.
			File.WriteAllText(cfg, File.ReadAllText(cfg).Replace("3,2A,1D", "4,2A,1D"));
			Assert.False(new CComTrade(true).OpenFile(cfg));

			CComTrade c = new CComTrade(true);
			Assert.True(c.OpenFile(Write("small", "14/12/2026,10:00:00.000", 2)));
			Assert.Null(c.ReadBinaryDataFile());
			// Deleting the .dat after opening makes the read return null, with ErrorMessage naming
			// the missing file.
			c.OpenFile(Write("nodat", "14/12/2026,10:00:00.000", 10));
			File.Delete(Path.ChangeExtension(c.FileName, "dat"));
			Assert.Null(c.ReadBinaryDataFile());
			Assert.Contains("does not exist", c.ErrorMessage);
		}

		[Fact]
		public void Harmonics_PureSineAtTheMark()
		{
			// 64 samples are four whole 16-sample cycles, scaled to 100 A rms.
			float[] samples = Enumerable.Range(0, 64).Select(r => Sine(r) * 0.01f).ToArray();
			// Pinning keeps the raw address given to records.Add valid while Calculate reads it;
			// it is freed only after Calculate returns.
			GCHandle pin = GCHandle.Alloc(samples, GCHandleType.Pinned);
			CRecordDataCollection records = new CRecordDataCollection();
			records.Add("IA", pin.AddrOfPinnedObject());
			// The arguments equal the sample count and the samples per cycle of the data above.
			CHarmonicsCollection harmonics = new CHarmonicsCollection(64, 16);
			harmonics.Calculate(records);
			pin.Free();

			CUtility.ShowHarmonics(IntPtr.Zero, harmonics, 40);
			ListView table = FormHarmonics.Instance.Controls.OfType<ListView>().Single();
			// Row h - 1 holds harmonic h; column 1 holds the value checked as rms.
			Func<int, double> rms = h => double.Parse(table.Items[h - 1].SubItems[1].Text);
			// Precision 1 compares the values to one decimal place.
			Assert.Equal(100, rms(1), 1);
			Assert.All(Enumerable.Range(2, 6), h => Assert.True(rms(h) < 0.01));

			// Moving the mark changes the shared harmonics object, and the open table then shows a
			// fundamental below 90.
			CUtility.SetHarmonicsMark(7);
			Assert.Equal(7, harmonics.MarkPosition);
			Assert.True(rms(1) < 90);
			// Closing the window clears HarmonicWindowVisible on the same collection.
			FormHarmonics.Instance.Close();
			Assert.False(harmonics.HarmonicWindowVisible);
		}

		[Fact]
		public void Stitch_JoinsOverlappingRecordings()
		{
			// 100 ms later at 960 samples/s puts the second start 96 records into the first.
			string first = Write("first", "14/12/2026,10:00:00.000", 200);
			string second = Write("second", "14/12/2026,10:00:00.100", 200);
			string output = Path.Combine(m_Dir, "joined.cfg");
			bool ok = false;
			// Stich gets the later recording; its file dialogs are answered with the earlier one
			// and then the output path, and the only message box must be the success text.
			Assert.Equal(new[] { "The files are stitched succesfully" }, Dialogs.Answer(() => ok = new CStichFile(true).Stich(second), new[] { first, output }));
			Assert.True(ok);

			// second starts 96 records into first, so it adds its last 200 - (200 - 95) records.
			CComTrade c = new CComTrade(true);
			Assert.True(c.OpenFile(output));
			Assert.Equal(295, c.RecordCount);
			byte[] data = c.ReadBinaryDataFile();
			Assert.Equal(295 * 14, data.Length);
			// Record 250 carries sample number 250, which the second file's own numbers (0 to 199)
			// never reach.
			Assert.Equal(250, BitConverter.ToInt32(data, 250 * 14));
			// IA sits 8 bytes into a record, after the two Int32 fields.
			Assert.Equal(Sine(250), BitConverter.ToInt16(data, 250 * 14 + 8));
		}

		[Fact]
		public void Stitch_RefusesRecordingsThatDoNotFit()
		{
			string first = Write("first", "14/12/2026,10:00:00.000", 200);
			// stitch runs Stich(first) expecting false, answers its file dialog with other and
			// returns the message-box texts.
			Func<string, string[]> stitch = other => Dialogs.Answer(() => Assert.False(new CStichFile(true).Stich(first)), new[] { other }).ToArray();
			Assert.Equal(new[] { "The two files are the same." }, stitch(first));
			// Naming the second analog channel VA makes the channel lists differ.
			Assert.Equal(new[] { "Two COMTRADE files are not matched." }, stitch(Write("other", "14/12/2026,10:00:00.100", 200, "VA")));
			Assert.Equal(new[] { "Two COMTRADE files start at the same time." }, stitch(Write("same", "14/12/2026,10:00:00.000", 200)));
			// One second later is 960 records on, past first's 200.
			Assert.Equal(new[] { "The data of two files are not overlapped." }, stitch(Write("later", "14/12/2026,10:00:01.000", 200)));
			// first begins one record past the end of this one.
			Assert.Equal(new[] { "The data of two files are not overlapped." }, stitch(Write("before", "14/12/2026,09:59:59.790", 200)));
		}

		[Fact]
		public void RenameDigitalChannel_KeepsNewName()
		{
			CCollectionBase map = new CCollectionBase();
			map.Add("TRIP", "TRIP");
			map.Add("CLOSE", "CLOSE");
			bool ok = false;
			// No paths are supplied; the callback types a new name into row 0, column 1 of the
			// grid and accepts the dialog.
			Dialogs.Answer(() => ok = CUtility.RenameDigitalChannel("DEV1", map), new string[0], f =>
			{
				f.Controls.OfType<DataGridView>().Single().Rows[0].Cells[1].Value = "Breaker trip";
				((Button)f.AcceptButton).PerformClick();
			});
			Assert.True(ok);
			// Only the edited value changes and the entry order is kept.
			Assert.Equal(new object[] { "Breaker trip", "CLOSE" }, map.AllValues);
		}
	}
}
