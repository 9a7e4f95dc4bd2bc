using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace S7679_Module
{
	/// <summary>
	/// Converts an oscillograph (.OSC) record to a BINARY COMTRADE pair (.cfg/.dat).
	/// .OSC layout, little-endian: a 22-byte header (UInt16 analog count, UInt16 digital count,
	/// UInt16 nominal frequency in Hz, UInt16 samples per second, UInt32 sample count, UInt32
	/// start in seconds since 1970-01-01, UInt16 start milliseconds, UInt32 index of the trigger
	/// sample); per analog channel a 16-byte ASCII name, an 8-byte ASCII unit and a Single
	/// multiplier; per digital channel a 16-byte ASCII name; then the samples, each one Int16 per
	/// analog channel and one UInt16 per 16 digital channels.
	/// </summary>
	public class FormOSCRetrieve : Form
	{
		public const int HeaderSize = 22, AnalogSize = 28, DigitalSize = 16;

		/// <summary>frequency 0 keeps the record's own nominal frequency; 50/60 replace it.</summary>
		public bool createComTrade(string cfgPath, byte[] osc, ushort frequency)
		{
			try
			{
				int analogs = BitConverter.ToUInt16(osc, 0), digitals = BitConverter.ToUInt16(osc, 2);
				int rate = BitConverter.ToUInt16(osc, 6);
				long count = BitConverter.ToUInt32(osc, 8);
				int sampleSize = (analogs + (digitals + 15) / 16) * 2;
				int pos = HeaderSize + analogs * AnalogSize + digitals * DigitalSize;
				if (analogs > 64 || digitals > 128 || rate == 0 || osc.Length != pos + count * sampleSize)
					return false;
				DateTime start = FormEventFileView.RecordTime(osc, 12);
				DateTime trip = start.AddTicks(BitConverter.ToUInt32(osc, 18) * TimeSpan.TicksPerSecond / rate);
				CultureInfo inv = CultureInfo.InvariantCulture;
				StringBuilder cfg = new StringBuilder();
				cfg.AppendFormat("{0},1,1999\r\n{1},{2}A,{3}D\r\n", Path.GetFileNameWithoutExtension(cfgPath), analogs + digitals, analogs, digitals);
				for (int k = 0; k < analogs; k++)
				{
					int p = HeaderSize + k * AnalogSize;
					cfg.AppendFormat(inv, "{0},{1},,,{2},{3},0,0,-32767,32767,1,1,P\r\n", k + 1, Text(osc, p, 16), Text(osc, p + 16, 8), BitConverter.ToSingle(osc, p + 24).ToString("R", inv));
				}
				for (int k = 0; k < digitals; k++)
					cfg.AppendFormat("{0},{1},,,0\r\n", k + 1, Text(osc, HeaderSize + analogs * AnalogSize + k * DigitalSize, 16));
				cfg.AppendFormat("{0}\r\n1\r\n{1},{2}\r\n", frequency != 0 ? frequency : BitConverter.ToUInt16(osc, 4), rate, count);
				cfg.AppendFormat("{0}\r\n{1}\r\nBINARY\r\n1\r\n", start.ToString("d/M/yyyy,H:m:s.fff", inv), trip.ToString("d/M/yyyy,H:m:s.fff", inv));
				// A .dat record: UInt32 sample number from 1, UInt32 time in microseconds, the sample.
				using (BinaryWriter dat = new BinaryWriter(File.Create(Path.ChangeExtension(cfgPath, "dat"))))
				{
					for (long r = 0; r < count; r++, pos += sampleSize)
					{
						dat.Write((uint)(r + 1));
						dat.Write((uint)(r * 1000000 / rate));
						dat.Write(osc, pos, sampleSize);
					}
				}
				File.WriteAllText(cfgPath, cfg.ToString(), Encoding.ASCII);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		static string Text(byte[] data, int pos, int length)
		{
			return Encoding.ASCII.GetString(data, pos, length).TrimEnd('\0', ' ').Replace(',', ' ');
		}
	}
}
