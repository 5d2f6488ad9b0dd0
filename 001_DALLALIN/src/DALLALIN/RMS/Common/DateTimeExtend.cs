/*
 * Extension methods that turn DateTime values into fixed-layout strings and numbers. Dates on or
 * before 1900-01-01 count as unset: the methods that compare against _nullDate return an empty
 * string for them, and the nullable overload also does so for null. ToDateTimeString,
 * ToDateTimeNoYearString and the numeric methods do no such check and format any date.
 */
using System;

namespace DALLALIN.RMS.Common
{
    /// <summary>
    /// 扩展类型的转换
    /// </summary>
    public static class DateTimeExtend
    {
        /// <summary>
        /// Sentinel for an unset date. The checks use &lt;=, so midnight of 1900-01-01 itself is
        /// also treated as unset.
        /// </summary>
        static readonly DateTime _nullDate = new DateTime(1900, 1, 1);
        public static string ToDateString(this DateTime? self)
        {
            // Without the null test, null would get past the lifted <= (which yields false for
            // null) and self.Value would throw.
            if (self == null || self <= _nullDate)
                return string.Empty;

            return self.Value.ToString("yyyy-MM-dd");
        }


        public static string ToDateString(this DateTime self)
        {
            if (self <= _nullDate)
                return string.Empty;

            return self.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// yyyyMMdd
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static int ToDateInt(this DateTime self)
        {
            // Example: 5 March 2024 becomes "20240305" and then the int 20240305, so larger
            // numbers mean later dates.
            return int.Parse(self.ToString("yyyyMMdd"));
        }

        public static int ToDateMonthInt(this DateTime self)
        {
            return int.Parse(self.ToString("yyyyMM"));
        }

        public static long ToDateTimeFullLong(this DateTime self)
        {
            // Seventeen digits, e.g. 2024-03-05 14:07:09.123 becomes 20240305140709123, which is
            // beyond int range, hence long.
            return long.Parse(self.ToString("yyyyMMddHHmmssfff"));
        }
        public static string ToDateTimeString(this DateTime self)
        {
            return self.ToString("yyyy-MM-dd HH:mm:ss");
        }


        public static string ToDateTimeNoYearString(this DateTime self)
        {
            return self.ToString("MM-dd HH:mm:ss");
        }

        public static string ToDateTimeStringFilterNullDate(this DateTime self)
        {
            if (self <= _nullDate)
            {
                return string.Empty;
            }

            return self.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string ToDateMinString(this DateTime self)
        {
            if (self <= _nullDate)
            {
                return string.Empty;
            }

            // The time part is literal text, so any time of day yields 00:00:00. With
            // ToDateMaxString's 23:59:59 it gives the first and last second of that day.
            return self.ToString("yyyy-MM-dd 00:00:00");
        }

        public static string ToDateMaxString(this DateTime self)
        {
            if (self <= _nullDate)
            {
                return string.Empty;
            }

            return self.ToString("yyyy-MM-dd 23:59:59");
        }

        /// <summary>
        /// 到分钟的日期
        /// </summary>
        public static string ToDateHHMMString(this DateTime self)
        {
            if (self <= _nullDate)
            {
                return string.Empty;
            }

            return self.ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// 到秒的时间
        /// </summary>
        public static string ToTimeString(this DateTime self)
        {
            if (self <= _nullDate)
            {
                return string.Empty;
            }

            return self.ToString("HH:mm:ss");
        }

    }

  
}
