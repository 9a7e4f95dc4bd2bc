/*
 * Reads the header of a COMTRADE recording from its .cfg file and, separately, the raw bytes of
 * the matching .dat file. OpenFile must run first: it stores the file name, channel names,
 * frequency, sample rate, record count and the start and trip timestamps, and ReadBinaryDataFile,
 * GetPosition and Compare all rely on those fields. Failures are reported by returning false or
 * null and leaving a message in ErrorMessage.
 */
using System;
using System.IO;
using System.Timers;


namespace Common
{
	/// <summary>
	/// Summary description for CComTrade.
	/// </summary>
	/// 
	public class CComTrade
	{
		public string FileName;
		public string[] AnalogChannels;
		public string[] DigitalChannels;
		public int AnalogChannelCount;
		public int DigitalChannelCount;
		/// <summary>
		/// OpenFile's own rejections leave this text unchanged; only a thrown exception replaces it
		/// with the exception message.
		/// </summary>
		public string ErrorMessage = "Error: Wrong COMTRADE file. ";
		public string DeviceInformation;
		public float Frequency;
		public int NumberOfRate;
		public int SampleRate; //cycle*16
		public int RecordCount;
		public CTimeStamp StartTime;
		public CTimeStamp TripTime;
		public string FileType; //assume always be binary type
		public float TimeMultiplier;
		/// <summary>
		/// Passed to each CTimeStamp to choose the day-month order when the timestamps are parsed.
		/// </summary>
		public bool DateDDMMYY;

		public CComTrade(bool dateDDMMYY)
		{
			DateDDMMYY = dateDDMMYY;
		}

		public bool OpenFile(string fileName)
		{
			try
			{
				// Stored before any parsing, so ReadBinaryDataFile can still locate the .dat file
				// beside it even if the header is rejected.
				FileName = fileName;
				string cfgFile = Path.ChangeExtension(fileName, "cfg");
				using (StreamReader sr = new StreamReader(cfgFile))
				{
					DeviceInformation = sr.ReadLine().Trim();
					string s = sr.ReadLine();
					// Expects "total,analogA,digitalD"; for example "10,6A,4D" gives 10, 6 and 4,
					// because the letters become spaces and int.Parse accepts surrounding spaces.
					string[] channelCounts = s.Split(',');
					if(channelCounts.Length != 3)
						return false;

					int totalChannelCount = int.Parse(channelCounts[0]);
					int analogChannelCount = int.Parse(channelCounts[1].Replace('A', ' '));
					int digitalChannelCount = int.Parse(channelCounts[2].Replace('D', ' '));
					// Rejects a total that differs from the sum, a negative analog count, and more
					// than 64 analog or 128 digital channels.
					if(totalChannelCount != analogChannelCount + digitalChannelCount
						|| analogChannelCount < 0 || analogChannelCount > 64
						|| digitalChannelCount > 128)
					{
						return false;
					}
					AnalogChannelCount = analogChannelCount;
					DigitalChannelCount = digitalChannelCount;
					AnalogChannels = new string[analogChannelCount];
					DigitalChannels = new string[digitalChannelCount];
					// One line per channel follows, so the counts decide how many lines are
					// consumed before the frequency line.
					for (int i = 0; i < analogChannelCount; i++)
					{
						AnalogChannels[i] = sr.ReadLine().Trim();
					}
					for (int i = 0; i < digitalChannelCount; i++)
					{
						DigitalChannels[i] = sr.ReadLine().Trim();
					}
					Frequency = float.Parse(sr.ReadLine());
					NumberOfRate = int.Parse(sr.ReadLine());
					s = sr.ReadLine();
					channelCounts = s.Split(',');
					// Only this one rate line is read; its rate is truncated to an integer and its
					// second field becomes RecordCount.
					SampleRate = (int)float.Parse(channelCounts[0]);
					RecordCount = int.Parse(channelCounts[1]);
					
					StartTime = new CTimeStamp(DateDDMMYY);
					StartTime.Parse(sr.ReadLine());
					TripTime = new CTimeStamp(DateDDMMYY);
					TripTime.Parse(sr.ReadLine());
					FileType = sr.ReadLine().Trim().ToUpper();
					TimeMultiplier = float.Parse(sr.ReadLine());
					// The whole header is read before this check, so a non-binary file fails with
					// every field already set.
					if (FileType != "BINARY")
					{
						return false;
					}
				}
				return true;
			}
			catch(Exception Ex)
			{
				ErrorMessage = Ex.Message;
			}
			return false;
		}

        /// <summary>
        /// Returns defultValue instead of throwing when str cannot be parsed as a float.
        /// </summary>
        protected float ParseFloat(string str, float defultValue)
        {
            float value;
            if (!float.TryParse(str, out value))
                value = defultValue;
            return value;
        }

        /// <summary>
        /// read binary data file *.dat and return its bytes. all channel together,
        /// sample points sequentially.
        /// </summary>
        public byte[] ReadBinaryDataFile()
        {
            string datFile = Path.ChangeExtension(FileName, "dat");
            FileInfo fi = new FileInfo(datFile);
            if (!fi.Exists)
            {
                ErrorMessage = "Error: Dat file does not exist. ";
                return null;
            }
            // Accepts files from 32 to 200,000,000 bytes inclusive; outside that range the null
            // return carries its reason in ErrorMessage.
            if (fi.Length < 32 || fi.Length > 200000000)
            {
                ErrorMessage = "Error: Dat file size is too small or too big.";
                return null;
            }
            return File.ReadAllBytes(datFile);
        }

		/// <summary>
		/// Sample index of a moment: milliseconds since StartTime times samples per second over
		/// 1000, truncated; 20 ms at SampleRate 960 gives 19.2, so 19. Times before the start give
		/// negative values.
		/// </summary>
		public int GetPosition(DateTime t)
		{
			return (int)(t.Subtract(StartTime.DateTime).TotalMilliseconds * SampleRate/1000);
		}

		/// <summary>
		/// Compares channel layout, frequency and rate settings with exact float equality; device
		/// text, record count and timestamps are not compared.
		/// </summary>
		public bool Compare(CComTrade comTrade)
		{
			if(AnalogChannelCount != comTrade.AnalogChannelCount)
				return false;
			if(DigitalChannelCount != comTrade.DigitalChannelCount)
				return false;
			if (Frequency != comTrade.Frequency)
				return false;
			if (SampleRate != comTrade.SampleRate)
				return false;
			if (NumberOfRate != comTrade.NumberOfRate)
				return false;
			if (TimeMultiplier != comTrade.TimeMultiplier)
				return false;

			for (int i = 0; i < AnalogChannelCount; i++)
			{
				if(AnalogChannels[i] !=comTrade.AnalogChannels[i])
					return false;
			}
			for (int i = 0; i < DigitalChannelCount; i++)
			{
				if(DigitalChannels[i] != comTrade.DigitalChannels[i])
					return false;
			}
			return true;
		}
	}

}
