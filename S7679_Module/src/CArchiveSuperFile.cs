using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DeviceDataSet;

namespace S7679_Module
{
	/// <summary>
	/// The control file (.sup): a ROMFS image holding the working files of a device (temp_working.spf,
	/// the optional temp_workingBTN.cpb, temp_workingIPS.ips, temp_workingLED.eqn and temp_workingWU.wul)
	/// and version.txt, the firmware version as text ("D-0347V03.15.02"). Opening a .sup copies its working
	/// files, each with a ".bak" twin, into the device's working folder
	/// %LOCALAPPDATA%\&lt;ID&gt;\M-7679 (or M-7651A); closing compares them with the twins and, when the user
	/// agrees, writes them back into the image.
	/// ROMFS layout (all numbers big-endian, every header and data block 16-byte aligned, image padded to
	/// 1024 bytes): "-rom1fs-", full size, checksum (the 32-bit words of the first 512 bytes sum to 0),
	/// volume name (the model); then one header per file: next header offset | type (2 = regular file),
	/// spec.info (0), size, checksum (header and name words sum to 0), name, data.
	/// </summary>
	public class CArchiveSuperFile
	{
		public const string VersionFileName = "version.txt";
		private const string Magic = "-rom1fs-";
		private string m_superFileName;

		/// <summary>The open control file; when none was set, the file of the local data flow.</summary>
		public string SuperFileName
		{
			get
			{
				CLocalDataFlow flow = CDataSet.DataSet == null ? null : CDataSet.DataSet.DataFlow as CLocalDataFlow;
				return m_superFileName ?? (flow == null ? null : flow.LocalFileName);
			}
			set { m_superFileName = value; }
		}

		/// <summary>The working files that a control file carries, in FormMain's order.</summary>
		public static string[] WorkingFileNames
		{
			get { return new string[] { ContextStaticVaris.c_twSPF, ContextStaticVaris.c_twBTN, ContextStaticVaris.c_twIPS_IPS, ContextStaticVaris.TW_LED_EQN, ContextStaticVaris.c_twWU }; }
		}

		/// <summary>The working folder of a device type ("339" or "M-7651A", else M-7679), created when missing.</summary>
		public static string WorkingFolder(string type)
		{
			string folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CDataSet.DataSet.SystemSettings.ID),
				type == "339" || type == "M-7651A" ? "M-7651A" : "M-7679");
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>Reads the regular files of a ROMFS image; throws InvalidDataException on a damaged image.</summary>
		public static List<KeyValuePair<string, byte[]>> ReadImage(string superFile)
		{
			byte[] image = File.ReadAllBytes(superFile);
			if (image.Length < 32 || Encoding.ASCII.GetString(image, 0, 8) != Magic)
				throw new InvalidDataException("Not a ROMFS image.");
			int size = (int)ReadBE(image, 8);
			if (size < 32 || size > image.Length || size % 16 != 0 || Sum(image, 0, Math.Min(512, size)) != 0)
				throw new InvalidDataException("Damaged ROMFS image.");
			List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();
			int offset = 16 + Align(NameLength(image, 16, size) + 1);
			while (offset != 0)
			{
				if (offset + 32 > size)
					throw new InvalidDataException("Damaged ROMFS image.");
				uint next = ReadBE(image, offset);
				int length = (int)ReadBE(image, offset + 8);
				int nameLength = NameLength(image, offset + 16, size);
				int data = offset + 16 + Align(nameLength + 1);
				if (Sum(image, offset, data - offset) != 0 || length < 0 || data + length > size || (next & ~15u) != 0 && (next & ~15u) <= offset)
					throw new InvalidDataException("Damaged ROMFS image.");
				if ((next & 7) == 2)
				{
					byte[] content = new byte[length];
					Array.Copy(image, data, content, 0, length);
					files.Add(new KeyValuePair<string, byte[]>(Encoding.ASCII.GetString(image, offset + 16, nameLength), content));
				}
				offset = (int)(next & ~15u);
			}
			return files;
		}

		/// <summary>Writes the files as a ROMFS image named by the volume name.</summary>
		public static void WriteImage(string superFile, string volume, IList<KeyValuePair<string, byte[]>> files)
		{
			MemoryStream ms = new MemoryStream();
			ms.Write(Encoding.ASCII.GetBytes(Magic), 0, 8);
			ms.Write(new byte[8], 0, 8);
			WriteName(ms, volume);
			for (int i = 0; i < files.Count; i++)
			{
				int start = (int)ms.Position;
				ms.Write(new byte[16], 0, 16);
				WriteName(ms, files[i].Key);
				int dataStart = (int)ms.Position;
				ms.Write(files[i].Value, 0, files[i].Value.Length);
				ms.Write(new byte[Align(files[i].Value.Length) - files[i].Value.Length], 0, Align(files[i].Value.Length) - files[i].Value.Length);
				byte[] buffer = ms.GetBuffer();
				WriteBE(buffer, start, (i + 1 < files.Count ? (uint)ms.Position : 0u) | 2u);
				WriteBE(buffer, start + 8, (uint)files[i].Value.Length);
				WriteBE(buffer, start + 12, 0u - Sum(buffer, start, dataStart - start));
			}
			ms.SetLength((ms.Length + 1023) / 1024 * 1024);
			byte[] image = ms.ToArray();
			WriteBE(image, 8, (uint)image.Length);
			WriteBE(image, 12, 0u - Sum(image, 0, 512));
			File.WriteAllBytes(superFile, image);
		}

		/// <summary>The firmware version the control file was made for, e.g. "D-0347V03.15.02".</summary>
		public string GetFirmwareTypeFromSuperfile_ROMFS(string superFile)
		{
			foreach (KeyValuePair<string, byte[]> file in ReadImage(superFile))
				if (file.Key == VersionFileName)
					return Encoding.ASCII.GetString(file.Value).Trim();
			throw new InvalidDataException("The control file holds no firmware version.");
		}

		/// <summary>Copies the setpoint file of the control file into the model's working folder under the given name.</summary>
		public string GetSetpointsFileFromSuperfile_ROMFS(string superFile, string model, string fileName)
		{
			foreach (KeyValuePair<string, byte[]> file in ReadImage(superFile))
				if (file.Key == ContextStaticVaris.c_twSPF)
				{
					string path = Path.Combine(WorkingFolder(model), fileName);
					File.WriteAllBytes(path, file.Value);
					return path;
				}
			throw new InvalidDataException("The control file holds no setpoint file.");
		}

		/// <summary>An integer setpoint of the internal setpoint file; a version string gives its number, a missing one 0.</summary>
		public int GetAnyIntInfoFromInternalSetpointsFile(string superFile, string model, string setpointID)
		{
			string value = CArchive.GetIndividualSetpoint(GetSetpointsFileFromSuperfile_ROMFS(superFile, model, "temp.spf"), setpointID);
			int number;
			if (int.TryParse(value, out number))
				return number;
			try
			{
				return value == "" || value == "catch" ? 0 : ContextStaticVaris.getVersionAsInt(value);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Puts the working files of the control file, each with its ".bak" twin, into the working folder of
		/// the type and returns the path of the working setpoint file.
		/// </summary>
		public string OpenWorkingFiles(string superFile, string type)
		{
			List<KeyValuePair<string, byte[]>> files = ReadImage(superFile);
			ClearWorkingFiles(type);
			string folder = WorkingFolder(type);
			foreach (KeyValuePair<string, byte[]> file in files)
				if (WorkingFileNames.Contains(file.Key))
				{
					File.WriteAllBytes(Path.Combine(folder, file.Key), file.Value);
					File.WriteAllBytes(Path.Combine(folder, Path.ChangeExtension(file.Key, ".bak")), file.Value);
				}
			m_superFileName = superFile;
			return Path.Combine(folder, ContextStaticVaris.c_twSPF);
		}

		/// <summary>
		/// When a working file differs from its ".bak" twin, asks whether to save: Yes writes the working
		/// files into SuperFileName, No drops the changes. Returns true only for Cancel.
		/// </summary>
		public bool CompareFiles(string type)
		{
			string folder = WorkingFolder(type);
			if (WorkingFileNames.All(name => SameFile(Path.Combine(folder, name), Path.Combine(folder, Path.ChangeExtension(name, ".bak")))))
				return false;
			DialogResult result = MessageBox.Show(null, "The file has been changed. Do you want to save the changed settings? ", "Save", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (result == DialogResult.Cancel)
				return true;
			if (result == DialogResult.Yes)
				SaveWorkingFiles(type);
			return false;
		}

		/// <summary>Writes the working files into SuperFileName, keeping its other entries, and renews the ".bak" twins.</summary>
		public void SaveWorkingFiles(string type)
		{
			string superFile = SuperFileName;
			if (string.IsNullOrEmpty(superFile))
				return;
			string folder = WorkingFolder(type);
			List<KeyValuePair<string, byte[]>> files = File.Exists(superFile) ? ReadImage(superFile) : new List<KeyValuePair<string, byte[]>>();
			foreach (string name in WorkingFileNames)
			{
				string path = Path.Combine(folder, name);
				if (!File.Exists(path))
					continue;
				byte[] content = File.ReadAllBytes(path);
				files.RemoveAll(f => f.Key == name);
				files.Insert(0, new KeyValuePair<string, byte[]>(name, content));
				File.Copy(path, Path.Combine(folder, Path.ChangeExtension(name, ".bak")), true);
			}
			WriteImage(superFile, type == "339" ? "M-7651A" : "M-7679", files);
		}

		/// <summary>Deletes the working files, their ".bak" twins and the extracted temp.spf of the type.</summary>
		public void ClearWorkingFiles(string type)
		{
			string folder = WorkingFolder(type);
			foreach (string name in WorkingFileNames.Concat(new[] { ContextStaticVaris.c_twLED_LED, "temp.spf" }))
			{
				foreach (string path in new[] { Path.Combine(folder, name), Path.Combine(folder, Path.ChangeExtension(name, ".bak")) })
					if (File.Exists(path))
						File.Delete(path);
			}
		}

		/// <summary>Two missing files are equal; one missing file or a read error makes them differ.</summary>
		private static bool SameFile(string file1, string file2)
		{
			if (!File.Exists(file1) && !File.Exists(file2))
				return true;
			try
			{
				return File.ReadAllBytes(file1).SequenceEqual(File.ReadAllBytes(file2));
			}
			catch
			{
				return false;
			}
		}

		private static int Align(int length)
		{
			return (length + 15) & ~15;
		}

		private static int NameLength(byte[] image, int start, int size)
		{
			int end = Array.IndexOf(image, (byte)0, start, size - start);
			if (end < 0)
				throw new InvalidDataException("Damaged ROMFS image.");
			return end - start;
		}

		private static void WriteName(MemoryStream ms, string name)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(name);
			ms.Write(bytes, 0, bytes.Length);
			ms.Write(new byte[Align(bytes.Length + 1) - bytes.Length], 0, Align(bytes.Length + 1) - bytes.Length);
		}

		private static uint ReadBE(byte[] buffer, int offset)
		{
			return (uint)(buffer[offset] << 24 | buffer[offset + 1] << 16 | buffer[offset + 2] << 8 | buffer[offset + 3]);
		}

		private static void WriteBE(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		private static uint Sum(byte[] buffer, int offset, int length)
		{
			uint sum = 0;
			for (int i = 0; i < length; i += 4)
				sum += ReadBE(buffer, offset + i);
			return sum;
		}
	}
}
