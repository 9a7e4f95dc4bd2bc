/*
 * Stores text values by key, with typed getters that parse on read and setters that format numbers
 * to text.
 */
using System;

namespace DeviceDataSet
{
    public class CStringCollection : Setpoint.CCollection<string>
	{
		/// <summary>
		/// A missing key gives defaultValue; text that cannot be parsed throws from int.Parse.
		/// </summary>
		public int GetInt(string key, int defaultValue)
		{
			String str = this[key];
			if(str != null)
			{
				return int.Parse(str);
			}

			return defaultValue;
		}

		/// <summary>
		/// A missing key gives 0.
		/// </summary>
		public int GetInt(string key)
		{
			String str = this[key];
			if(str != null)
			{
				return int.Parse(str);
			}

			return 0;
		}

		public float GetFloat(string key, float defaultValue)
		{
			String str = this[key];
			if(str != null)
			{
				return float.Parse(str);
			}

			return defaultValue;
		}

		public float GetFloat(string key)
		{
			String str = this[key];
			if(str != null)
			{
				return float.Parse(str);
			}

			return 0.0f;
		}

		public string GetString(string key, string defaultString)
		{
			String str = this[key];

			if(str != null)
				return str;
			else
				return defaultString;
		}

		public string GetString(string key)
		{
			String str = this[key];
			return str;
		}

		public void SetValue(string key, int number)
		{
			BaseAdd(key, number.ToString());
		}

		/// <summary>
		/// "g" uses the current culture, so 1.5f may become "1.5" or "1,5"; GetFloat parses with
		/// that same culture.
		/// </summary>
		public void SetValue(string key, float number)
		{
			BaseAdd(key, number.ToString("g"));
		}

		/// <summary>
		/// format is a composite format string; for example, "{0:F2}" turns 3.14159f into "3.14".
		/// </summary>
		public void SetValue(string key, float number, string format)
		{
			BaseAdd(key, string.Format(format, number));
		}
	}
}
