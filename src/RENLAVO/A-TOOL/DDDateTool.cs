/*
 * Formats and parses dates with three fixed patterns, each to milliseconds, seconds or the day.
 * Every Parse* helper goes through Parse and every ToString* helper through ToString, with one of
 * the public format fields as the pattern. NowDateTimeString is the current local time formatted
 * with DATETIME_FORMAT.
 */
using System;
using System.Globalization;

namespace RENLAVO
{
    public static class DDDateTool
    {
        public static DateTime Now
        {
            get
            {
                return DateTime.Now;
            }
        }
        public static string NowDateTimeString
        {
            get
            {
                return ToStringDateTime(DateTime.Now);
            }
        }
        /// <summary>
        /// The three format fields are public and not readonly, so assigning one changes the result
        /// of every helper that uses it, NowDateTimeString included.
        /// </summary>
        public static string MS_FORMAT = "yyyy-MM-dd HH:mm:ss.fff";
        public static string DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        public static string DATE_FORMAT = "yyyy-MM-dd";
        public static DateTime Parse(string datetime, string fmt)
        {
            // A fresh DateTimeFormatInfo carries the caller's pattern as FullDateTimePattern, and
            // Convert.ToDateTime reads it as the format provider for the conversion.
            DateTimeFormatInfo dtinfo = new DateTimeFormatInfo();
            dtinfo.FullDateTimePattern = fmt;

            return Convert.ToDateTime(datetime, dtinfo);
        }
        public static DateTime ParseDate(string date)
        {
            return Parse(date, DATE_FORMAT);
        }
        public static DateTime ParseDateTime(string datetime)
        {
            return Parse(datetime, DATETIME_FORMAT);
        }
        public static DateTime ParseMsDateTime(string datetime)
        {
            return Parse(datetime, MS_FORMAT);
        }
        public static string ToString(DateTime datetime, string fmt)
        {
            // The format is applied under the current thread culture, because no provider is
            // passed.
            return datetime.ToString(fmt);
        }
        public static string ToStringDate(DateTime date)
        {
            return ToString(date, DATE_FORMAT);
        }
        public static string ToStringDateTime(DateTime datetime)
        {
            return ToString(datetime, DATETIME_FORMAT);
        }
        public static string ToStringMSDateTime(DateTime datetime)
        {
            return ToString(datetime, MS_FORMAT);
        }
        /// <summary>
        /// Keeps year, month and day with the time at midnight; the new value's Kind is Unspecified
        /// whatever dt's Kind was.
        /// </summary>
        public static DateTime DateOnly(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day);
        }
    }
}
