/*
 * Holds one device timestamp and builds it either from a binary array of day, month, year, hour,
 * minute, second and optional millisecond values, or from fixed-column text such as "05-Mar-2024
 * 13:07:59.123". Text can also first be taken from an int array through CSetpointUtility. Both
 * parsers catch every failure, store DateTime.Now and return false instead of throwing. Both also
 * set a clock-stopped flag when the seconds value is 60 or more. All text output uses one static
 * format string shared by every instance.
 */
using System;

namespace Utility
{
    public class CDeviceDateTime
    {
        protected DateTime m_DataTime;
        /// <summary>
        /// True after every constructor except the component one, which leaves it false; the two
        /// parsers then overwrite it from the seconds value they read.
        /// </summary>
        private bool m_ClockStopped;

        static string[] monthString = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
        /// <summary>
        /// Static, so setting FormatString changes the ToString and ToLongString output of all
        /// instances at once.
        /// </summary>
        protected static string m_FormatString = "MM/dd/yyyy HH:mm:ss";

        public static string FormatString
        {
            get { return m_FormatString; }
            set { m_FormatString = value; }
        }
        /// <summary>
        /// m_DataTime stays default(DateTime), i.e. DateTime.MinValue, until the property or a
        /// parser assigns it.
        /// </summary>
        public CDeviceDateTime()
        {
            m_ClockStopped = true;
        }

        /// <summary>
        /// Rebuilds the value from its components, so Kind becomes Unspecified and ticks finer than
        /// a millisecond are dropped; the same holds for the next constructor.
        /// </summary>
        public CDeviceDateTime( CDeviceDateTime date)
        {
            m_ClockStopped = true;
            m_DataTime = new DateTime( date.DateTime.Year, date.DateTime.Month, date.DateTime.Day,
                                   date.DateTime.Hour, date.DateTime.Minute, date.DateTime.Second,date.DateTime.Millisecond);
        }

        public CDeviceDateTime(DateTime d)
        {
            m_ClockStopped = true;
            m_DataTime = new DateTime( d.Year, d.Month, d.Day,
                                    d.Hour, d.Minute, d.Second, d.Millisecond);
        }

        /// <summary>
        /// Takes the calendar date from date and the clock time, down to milliseconds, from time.
        /// </summary>
        public CDeviceDateTime(DateTime date, DateTime time)
        {
            m_ClockStopped = true;
            m_DataTime = new DateTime(date.Year, date.Month, date.Day,
                                    time.Hour, time.Minute, time.Second,time.Millisecond);
        }
        /// <summary>
        /// Leaves the clock-stopped flag false; invalid components such as month 13 or 30 February
        /// fall back to DateTime.Now instead of throwing.
        /// </summary>
        public CDeviceDateTime(int year, int month, int day, int hour, int minute, int second, int mili)
        {
            try
            {
                m_DataTime = new DateTime(year,month,day,hour,minute,second,mili);
            }
            catch
            {
                m_DataTime = DateTime.Now;
            }
        }

        public bool IsClockStopped
        {
            get
            {
                return m_ClockStopped;
            }
        }
        public DateTime DateTime
        {
            get
            {
                return m_DataTime;
            }
            set
            {
                m_DataTime = value;
            }
        }
        public bool CreateFromStringDate_DD_MMM_YYYY(int[] DD_MMM_YYYY, int start, int length)
        {
            return ParseDeviceDateString(GetDeviceDateString(DD_MMM_YYYY, start, length));
        }

        /// <summary>
        /// Reads deviceDate from start as day, month, year, hour, minute, second and an optional
        /// millisecond; e.g. {15, 3, 24, 10, 30, 45} gives 15 Mar 2024 10:30:45.000.
        /// </summary>
        public bool CreateFromBinaryDeviceDate_DD_MM_YY(int[] deviceDate, int start, int length)
        {
            try
            {
                int d = deviceDate[start + 5];
                // A seconds value of 60 or more marks the device clock as stopped; the seconds are
                // then forced to 0 so the DateTime constructor accepts them.
                m_ClockStopped = d >= 60;

                if (m_ClockStopped)
                    d = 0;

                int i = 0;

                // Milliseconds are read only when both the caller's length and the array reach a
                // seventh element; otherwise they stay 0.
                if (length >= 7 && deviceDate.Length >= start + 7)
                {
                    i = deviceDate[start + 6];
                }


                // Years below 100 are shifted into 2000–2099, and larger values are used as given.
                m_DataTime = new DateTime(
                            ((deviceDate[start + 2] < 100) ? 2000 : 0) + deviceDate[start + 2],
                            deviceDate[start + 1],
                            deviceDate[start],
                            deviceDate[start + 3],
                            deviceDate[start + 4],
                            d, i);
                return true;

            }
            catch
            { }

            // Reached after any exception, such as an index past the array end or an invalid date;
            // the clock-stopped flag may already have been updated by then.
            m_DataTime = DateTime.Now;
            return false;
        }

        public string GetDeviceDateString(int[] date, int start, int length)
        {
            return CSetpointUtility.ConvertIntArryToString(date, start, length);
        }
        /// <summary>
        /// Expects fixed columns: day 0–1, month abbreviation 3–5, year 7–10, hour 12–13, minute
        /// 15–16, second 18–19, and milliseconds 21–23 when the text has at least 24 characters;
        /// the separator characters are never checked.
        /// </summary>
        public bool ParseDeviceDateString(string DD_MMM_YYYY)
        {
            try
            {
                int i;
                int j = int.Parse(DD_MMM_YYYY.Substring(0, 2));

                string month = DD_MMM_YYYY.Substring(3, 3);

                // Ends with i holding the 1-based month number, or 13 when no abbreviation
                // matches; the comparison is case-sensitive.
                for (i = 1; i <= 12; i++)
                {
                    if (month == monthString[i - 1])
                        break;
                }

                if (i >= 12)
                    i = 12; // if month string not found, consider it as 'Dec' 

                int y = int.Parse(DD_MMM_YYYY.Substring(7, 4));

                int h = int.Parse(DD_MMM_YYYY.Substring(12, 2));
                int n = int.Parse(DD_MMM_YYYY.Substring(15, 2));
                int s = int.Parse(DD_MMM_YYYY.Substring(18, 2));
                // Same stopped-clock rule as the binary parser: a value of 60 or more sets the
                // flag and zeroes the seconds.
                m_ClockStopped = s >= 60;

                if (m_ClockStopped)
                    s = 0;

                int mil = 0; ;
                if( DD_MMM_YYYY.Length >= 24 )
                {
                    mil = int.Parse(DD_MMM_YYYY.Substring(21, 3));
                }

                // Impossible dates such as 31 Apr are rejected there, which also stores
                // DateTime.Now and returns false.
                return CrateDateTime( y, i, j, h, n, s, mil);

            }
            catch
            {
            }

            // Reached for null or too-short text and for non-numeric fields.
            m_DataTime = DateTime.Now;
            return false;

        }
        /// <summary>
        /// Returns true on success; if any component is out of range it stores DateTime.Now and
        /// returns false.
        /// </summary>
        public bool CrateDateTime(int year, int month, int day, int hour, int minute, int second, int mili)
        {
            try
            {
                m_DataTime = new DateTime(year, month, day, hour, minute, second, mili);
                return true;
            }
            
            catch
            { }

            m_DataTime = DateTime.Now;
            return false;
        }
     
        //
        // Summary:
        //     Returns a string that represents the current object.
        //
        // Returns:
        //     A string that represents the current object.
        public override string ToString()
        {
            return m_DataTime.ToString( m_FormatString);
        }

        public string ToString(string format)
        {
            return m_DataTime.ToString(format);
        }

        public string ToLongString()
        {
            // Milliseconds are appended as three digits, so 7 ms gives "03/05/2024 13:07:05.007"
            // with the default format.
            return m_DataTime.ToString(m_FormatString) + "." + m_DataTime.Millisecond.ToString("D3");
        }

        public static string ToLongString( DateTime t)
        {
            return t.ToString(m_FormatString) + "." + t.Millisecond.ToString("D3");
        }
        public static string ToLongString( DateTime t, string format)
        {
            return t.ToString(format) + "." + t.Millisecond.ToString("D3"); 
        }

    }


}
