using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DeviceDataSet;
using Setpoint;
using Utility;

namespace S7679_Module
{
	/// <summary>
	/// Converts an SD-card metering file (.sdc) to CSV. The file starts with the device's SDC
	/// definition, the XML that CDeviceBase.CreateSetpointsFromStringSDC loads: a root with an ID,
	/// one child per column (attributes: name, unit), each with P elements (attributes: ID, V):
	/// SIZE = 1, 2 or 4 bytes (signed little-endian) and optionally DIV = divisor. The binary
	/// records follow the root's closing tag directly: UInt32 seconds since 1970-01-01, then the
	/// columns in definition order.
	/// </summary>
	public class SDCFileConvert
	{
		public void ConvertSDCFile()
		{
			string file = FormEventFileView.PickFile("SD Card File (*.sdc)|*.sdc|All Files (*.*)|*.*");
			if (file == null)
				return;
			SaveFileDialog save = new SaveFileDialog { Filter = "CSV File (*.csv)|*.csv", InitialDirectory = Path.GetDirectoryName(file), FileName = Path.GetFileNameWithoutExtension(file) + ".csv" };
			if (save.ShowDialog() != DialogResult.OK)
				return;
			string error = Convert(file, save.FileName);
			if (error == null)
				CMessages.ShowInformationMessage("The metering file has been converted successfully!", "Metering File");
			else
				CMessages.ShowErrorMessage(error, "Metering File");
		}

		/// <summary>Writes csvFile from sdcFile; returns null, or the reason it failed.</summary>
		public static string Convert(string sdcFile, string csvFile)
		{
			try
			{
				byte[] data = File.ReadAllBytes(sdcFile);
				string text = Encoding.ASCII.GetString(data);
				int open = text.IndexOf('<');
				while (open >= 0 && open + 1 < text.Length && text[open + 1] == '?')
					open = text.IndexOf('<', open + 1);
				int nameEnd = open < 0 ? -1 : text.IndexOfAny(new[] { ' ', '>', '/', '\r', '\n', '\t' }, open);
				int end = nameEnd < 0 ? -1 : text.IndexOf("</" + text.Substring(open + 1, nameEnd - open - 1) + ">", nameEnd);
				CSetpointsSet columns = null;
				if (end > 0)
				{
					end = text.IndexOf('>', end) + 1;
					columns = CDataSet.DataSet.Device.CreateSetpointsFromStringSDC(Encoding.UTF8.GetString(data, 0, end));
				}
				if (columns == null || columns.Count == 0)
					return sdcFile + " holds no SDC definition.";
				int[] sizes = new int[columns.Count];
				int[] divisors = new int[columns.Count];
				int recordSize = 4;
				StringBuilder csv = new StringBuilder("Time");
				for (int i = 0; i < columns.Count; i++)
				{
					string[] key = columns.GetKey(i).Split(',');
					CSetpoint size = columns[i]["SIZE"], div = columns[i]["DIV"];
					sizes[i] = size == null ? 0 : size.Value;
					divisors[i] = div == null || div.Value == 0 ? 1 : div.Value;
					if (sizes[i] != 1 && sizes[i] != 2 && sizes[i] != 4)
						return "Column " + key[0] + " has no valid SIZE.";
					recordSize += sizes[i];
					csv.Append(',').Append(key[1].Length > 0 ? key[0] + " (" + key[1] + ")" : key[0]);
				}
				if ((data.Length - end) % recordSize != 0)
					return sdcFile + " does not end on a whole record.";
				csv.Append("\r\n");
				for (int p = end; p < data.Length; )
				{
					csv.Append(new DateTime(1970, 1, 1).AddSeconds(BitConverter.ToUInt32(data, p)).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
					p += 4;
					for (int i = 0; i < sizes.Length; p += sizes[i++])
					{
						int raw = sizes[i] == 1 ? (sbyte)data[p] : sizes[i] == 2 ? BitConverter.ToInt16(data, p) : BitConverter.ToInt32(data, p);
						csv.Append(',').Append(((decimal)raw / divisors[i]).ToString(CultureInfo.InvariantCulture));
					}
					csv.Append("\r\n");
				}
				File.WriteAllText(csvFile, csv.ToString());
				return null;
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}
	}
}
