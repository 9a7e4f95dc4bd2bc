/*
 * Joins two COMTRADE recordings into one. Stich asks the user for a second .cfg file.
 * OpenOscillographFiles loads both files and rejects pairs that are identical, do not match, start
 * together or do not overlap. It then orders them by start time and, after a save dialog, writes a
 * new .cfg header and a binary .dat file. The earlier file supplies all of its records and the
 * later file supplies the records that follow them.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace Common
{
  public class CStichFile
  {
    CComTrade File1;
    CComTrade File2;
    bool DateDDMMYY;

    public CStichFile(bool dateDDMMYY)
    {
      DateDDMMYY = dateDDMMYY;
    }

    public bool Stich(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        CUtility.ShowErrorMessage("Cannot stitch this file.");
        return false;
      }


      // The second recording is picked here; the first comes from the caller's fileName.
      OpenFileDialog dlg = new OpenFileDialog();
      dlg.Filter = "Oscillograh files |*.cfg";
      if (dlg.ShowDialog() != DialogResult.OK)
      {
        return false;
      }
      if (OpenOscillographFiles(fileName, dlg.FileName))
      {
        CUtility.ShowInformationMessage("The files are stitched succesfully", "Stitch File");
        return true;
      }
      return false;
    }

    private bool OpenOscillographFiles(string fileName1, string fileName2)
    {
      string cfg1 = Path.ChangeExtension(fileName1, "dat");
      string cfg2 = Path.ChangeExtension(fileName2, "dat");
      // Both paths are upper-cased after switching to the .dat extension, so picking the same
      // recording twice is caught whatever the case.
      if (cfg1.ToUpper() == cfg2.ToUpper())
      {
        CUtility.ShowErrorMessage("The two files are the same.");
        return false;
      }

      File1 = new CComTrade(DateDDMMYY);
      File2 = new CComTrade(DateDDMMYY);
      if (!File1.OpenFile(cfg1) || !File2.OpenFile(cfg2))
      {
        return false;
      }

      if (!File1.Compare(File2))
      {
        CUtility.ShowErrorMessage("Two COMTRADE files are not matched.");
        return false;
      }

      if (File1.StartTime.DateTime == File2.StartTime.DateTime)
      {
        CUtility.ShowErrorMessage("Two COMTRADE files start at the same time.");
        return false;
      }

      CComTrade file1;
      CComTrade file2;
      if (File2.StartTime.DateTime < File1.StartTime.DateTime)
      {
        file1 = File2;
        file2 = File1;
      }
      else
      {
        file1 = File1;
        file2 = File2;
      }

      // Record index in file1 where file2 begins, moved back by one record; if it is at or past the
      // end of file1 the two recordings do not overlap.
      int offset = file1.GetPosition(file2.StartTime.DateTime) + PositionOffset;
      if (offset >= file1.RecordCount)
      {
        CUtility.ShowErrorMessage("The data of two files are not overlapped.");
        return false;
      }

      byte[] data1 = file1.ReadBinaryDataFile();
      byte[] data2 = file2.ReadBinaryDataFile();
      if (data1 == null || data2 == null)
      {
        CUtility.ShowErrorMessage("Failed to open the data file.");
        return false;
      }


      SaveFileDialog dlgSaveFile = new SaveFileDialog();
      dlgSaveFile.Title = "Save Stitched File";
      dlgSaveFile.DefaultExt = "cfg";
      dlgSaveFile.Filter = "ComTrade files (*.cfg)|*.cfg|All files (*.*)|*.*";
      dlgSaveFile.FilterIndex = 0;
      dlgSaveFile.RestoreDirectory = true;
      if (dlgSaveFile.ShowDialog() != DialogResult.OK)
      {
        return false;
      }


      // Header
      int analogChannelCount = file1.AnalogChannelCount;
      int digitalChannelCount = file1.DigitalChannelCount;
      // Bytes per binary record are 8 header bytes, plus 2 per analog channel, plus 2 per group of
      // 16 digital channels rounded up; for example, 3 analog and 20 digital channels give 8 + (3
      // + 2) * 2 = 18.
      int packageSize = 8 + (analogChannelCount + ((digitalChannelCount + 15) >> 4)) * 2;
      int originalRecordCount = file1.RecordCount;
      // Example: file1 has 1000 records and file2 starts at its record 900, so offset is 899 and
      // R1 is 101; with 1000 records in file2, R2 is 899 and recordCount is 1899.
      int R1 = file1.RecordCount - offset;            // record count of file1 which to be included in the stiched file
      int R2 = file2.RecordCount - R1;                // record count of file2 which to be included in the stiched file
      int recordCount = originalRecordCount + R2;

      // The .cfg file is written first and its result is not checked; it carries file1's header
      // with the combined record count.
      WriteStichedCFGFile(dlgSaveFile.FileName, file1, recordCount);

      using (BinaryWriter datafile = new BinaryWriter(File.Open(Path.ChangeExtension(dlgSaveFile.FileName, "dat"), FileMode.Create)))
      {
        uint sequenceNumber = 0;
        // BinaryWriter writes each uint as 4 bytes, so these two fields replace the 8 leading
        // bytes skipped in each source record; each output record gets the next sequence number
        // and 0xff.
        uint status = 0xff;


        int sourceIndex = 8;
        int packetSiz = packageSize - 8;
        // Write data file
        for (int i = 0; i < originalRecordCount; ++i)
        {
          datafile.Write(sequenceNumber++);
          datafile.Write(status);

          // Only the channel bytes of each record are copied, starting 8 bytes in.
          datafile.Write(data1, sourceIndex, packetSiz);
          sourceIndex += packageSize;
        }

        // Resumes file2's data at record R1 - 1 and copies file2.RecordCount - R1 records, which
        // is R2.
        sourceIndex = 8 + (R1 - 1) * packageSize;

        for (int i = R1; i < file2.RecordCount; ++i)
        {
          datafile.Write(sequenceNumber++);
          datafile.Write(status);

          datafile.Write(data2, sourceIndex, packetSiz);
          sourceIndex += packageSize;
        }
      }
      return true;
    }

    int PositionOffset = -1;

    private bool WriteStichedCFGFile(string fileName, CComTrade file1, int recordCount)
    {
      StringBuilder sb = new StringBuilder(10000);
      sb.AppendLine(file1.DeviceInformation);
      // The second line has the form total, nA, nD; for example, 3 analog and 20 digital channels
      // give "23, 3A, 20D".
      sb.Append((file1.AnalogChannelCount + file1.DigitalChannelCount).ToString()).Append(", ");
      sb.Append(file1.AnalogChannelCount.ToString()).Append("A").Append(", ").Append(file1.DigitalChannelCount.ToString()).AppendLine("D");
      for (int i = 0; i < file1.AnalogChannelCount; ++i)
      {
        sb.AppendLine(file1.AnalogChannels[i]);
      }
      for (int i = 0; i < file1.DigitalChannelCount; ++i)
      {
        sb.AppendLine(file1.DigitalChannels[i]);
      }

      sb.AppendLine(file1.Frequency.ToString("F1"));
      sb.AppendLine(file1.NumberOfRate.ToString());
      // Only the record count on the sample-rate line differs from file1; the timestamps come from
      // file1's ToLongString, in its date format.
      sb.Append(file1.SampleRate).Append(",").AppendLine(recordCount.ToString());
      sb.AppendLine(file1.StartTime.ToLongString());
      sb.AppendLine(file1.TripTime.ToLongString());
      sb.AppendLine(file1.FileType);
      sb.AppendLine(file1.TimeMultiplier.ToString("F0"));

      File.WriteAllText(Path.ChangeExtension(fileName, "cfg"), sb.ToString());
      return true;
    }
  }
}
