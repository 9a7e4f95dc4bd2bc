/*
 * Holds a DateTime and converts it to and from text in one of two formats chosen at construction:
 * unpadded day-first when dateDDMMYY is true, and padded month-first otherwise. Parse and
 * ToLongString share TimeFormat, while the static helpers always use month-first.
 */
using System;
using System.Globalization;

namespace Common
{
  public class CTimeStamp
  {
    bool DateDDMMYY = false;

    public CTimeStamp(bool dateDDMMYY)
    {
      DateDDMMYY = dateDDMMYY;
    }

    public string TimeFormat
    {
      get
      {
        if( DateDDMMYY)
        {
          return "d/M/yyyy,H:m:s.FFF";
        }
        // HH is a 24-hour field, so afternoon times keep that information.
        return "MM/dd/yyyy HH:mm:ss.fff";
      }
    }

    /// <summary>
    /// This constructor leaves DateDDMMYY false, so the instance uses month-first text.
    /// </summary>
    public CTimeStamp(int year, int month, int day, int hour, int minute, int second, int millisecond)
    {
      DateTime = new DateTime(year, month, day, hour, minute, second, millisecond);
    }

    public DateTime DateTime { get; set; }

    public bool Parse(string dateTime)
    {
      try
      {
        if (DateDDMMYY)
        {
          // Day-first text must match TimeFormat exactly under the invariant culture.
          DateTime = System.DateTime.ParseExact(dateTime, TimeFormat, CultureInfo.InvariantCulture);
        }
        else
        {
          // Month-first text is parsed with the invariant culture, which reads month first.
          DateTime = System.DateTime.Parse(dateTime, CultureInfo.InvariantCulture);
        }
        // DateTime is already assigned when a year before 1900 makes Parse return false.
        if (DateTime.Year < 1900)
        {
          return false;
        }
      }
      catch
      {
        return false;
      }
      return true;
    }

    public string ToLongString()
    {
      return DateTime.ToString(TimeFormat, CultureInfo.InvariantCulture);
    }

    public string ToShortString()
    {
      return ToShortString(DateTime);
    }

    static public string ToLongString(DateTime dt)
    {
      return dt.ToString("MM/dd/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }

    static public string ToShortString(DateTime dt)
    {
      return dt.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }
  }
}
