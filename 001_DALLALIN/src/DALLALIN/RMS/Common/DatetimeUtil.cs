/*
 * Converts between dates and text: weekday names from numeric day codes, string-to-DateTime
 * checks, Unix-style second and millisecond timestamps, and Chinese lunar dates with solar terms
 * and holidays. The lunar part is built on one shared ChineseLunisolarCalendar and two holiday
 * tables that the static constructor fills once and later calls only read. GetChinaDate and
 * GetChinaMonthAndDay are the composite entry points. They check the supported range, then join
 * the year, month and day helpers with GetSolarTerm, GetHoliday and GetChinaHoliday. The region
 * around SetLocalTime reads and writes the machine clock through kernel32 calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace DALLALIN.RMS.Common
{
    /// <summary>
    /// 时间差值计算，中国农历
    /// </summary>
    public class DateTimeUtil
    {
        /// <summary>
        /// Indexed by day code, so index 0 is Sunday; this matches DayOfWeek numbering and the 0..6
        /// range checked in GetWeekenDayNames.
        /// </summary>
        private static readonly string[] weekenDayNames = { "星期天", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };

        /// <summary>
        /// 转换成星期几名称，以英文符号“,”隔开
        /// </summary>
        /// <param name="weekenDays">星期几， 0:星期天,1:星期一...6:星期六</param>
        /// <param name="splitChars"></param>
        /// <returns></returns>
        public static string GetWeekenDayNamesJoined(string weekenDays, params char[] splitChars)
        {
            // Null, empty or blank input yields an empty string before any split. Passing no split
            // characters makes String.Split break on whitespace.
            if (string.IsNullOrWhiteSpace(weekenDays))
            {
                return string.Empty;
            }
            // Empty pieces are removed before mapping, so "1,,3" gives two names.
            return GetWeekenDayNamesJoined(weekenDays.Split(splitChars, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// 转换成星期几名称，以英文符号“,”隔开
        /// </summary>
        /// <param name="weekenDays">星期几， 0:星期天,1:星期一...6:星期六</param>
        /// <returns></returns>
        public static string GetWeekenDayNamesJoined(params string[] weekenDays)
        {
            var names = GetWeekenDayNames(weekenDays);
            return string.Join(",", names);
        }

        /// <summary>
        /// 转换成星期几名称列表
        /// </summary>
        /// <param name="weekenDays">星期几， 0:星期天,1:星期一...6:星期六</param>
        /// <param name="splitChars"></param>
        /// <returns></returns>
        public static List<string> GetWeekenDayNames(string weekenDays, params char[] splitChars)
        {
            if (string.IsNullOrWhiteSpace(weekenDays))
            {
                return new List<string>();
            }
            return GetWeekenDayNames(weekenDays.Split(splitChars, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// 获取当前星期名称
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="type">1表示星期，2表示周</param>
        /// <returns></returns>
        public static string GetCurrentWeekName(DateTime? dateTime = null, int type = 1)
        {
            // Any type other than 1 or 2 falls back to the 星期 prefix.
            string weekText = type == 1 ? "星期" : type == 2 ? "周" : "星期";

            // A null argument means the current RMSDateTime.Now. Sunday yields 日 here, unlike the
            // 星期天 entry in the table used by GetWeekenDayNames.
            switch ((dateTime ?? RMSDateTime.Now).DayOfWeek)
            {
                case DayOfWeek.Monday:
                    return weekText + "一";
                case DayOfWeek.Tuesday:
                    return weekText + "二";
                case DayOfWeek.Wednesday:
                    return weekText + "三";
                case DayOfWeek.Thursday:
                    return weekText + "四";
                case DayOfWeek.Friday:
                    return weekText + "五";
                case DayOfWeek.Saturday:
                    return weekText + "六";
                case DayOfWeek.Sunday:
                    return weekText + "日";
            }
            return string.Empty;
        }

        /// <summary>
        /// 转换成星期几名称列表
        /// </summary>
        /// <param name="weekenDays">星期几， 0:星期天,1:星期一...6:星期六</param>
        /// <returns></returns>
        public static List<string> GetWeekenDayNames(params string[] weekenDays)
        {
            List<string> list = new List<string>();
            if (weekenDays == null || weekenDays.Length == 0)
            {
                return list;
            }
            foreach (var weekenDay in weekenDays)
            {
                // Entries that TryConvertUtil maps outside 0..6, including the -1 fallback, are
                // skipped silently. Input order and duplicates are kept, so "1","1" gives two 星期一.
                var dayNum = TryConvertUtil.ToInt(weekenDay, -1);
                if (dayNum >= 0 && dayNum <= 6)
                {
                    list.Add(weekenDayNames[dayNum]);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取转换为DateTime类型的值，如果是空或者不正确，返回NULL。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime? ToDateTimeOrDefault(string value)
        {
            try
            {
                var result = new DateTime();
                // Parsing follows the current culture's rules; a null or unparseable value yields
                // null rather than throwing.
                if (DateTime.TryParse(value, out result))
                {
                    return result;
                }
                else
                {
                    return default(DateTime?);
                }
            }
            catch
            {
                return default(DateTime?);
            }
        }

        /// <summary>
        /// 判断是否为有效的DateTime值，如果是空或者不正确，返回false。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsDateTime(string value)
        {
            try
            {
                var result = new DateTime();
                // Same culture-dependent parse as ToDateTimeOrDefault; only the success flag is
                // returned.
                if (DateTime.TryParse(value, out result))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }


        #region 通过调用WinApi 来设置本地的系统时间
        /// <summary>
        /// Fills the passed SystemTime in place; because SystemTime is a class, it is marshalled by
        /// reference.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern void GetLocalTime(SystemTime st);
        /// <summary>
        /// 对应SYSTEMTIME,该结构收先前的定义以正确定义(原来不正确的定义可能会导致不可预测的错误)
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SystemTime
        {
            /// <summary>
            /// Field order and ushort width follow the Win32 SYSTEMTIME layout, which the
            /// sequential layout depends on; reordering fields would scramble the values read and
            /// written.
            /// </summary>
            public ushort vYear;
            public ushort vMonth;
            public ushort DayOfWeek;
            public ushort vDay;
            public ushort vHour;
            public ushort vMinute;
            public ushort vSecond;
            public ushort vMilliseconds;
        }
        /// <summary>
        /// 调用系统核心库kernel32.dll 中的函数SetLocalTime 设置本地系统时间。
        /// </summary>
        /// <param name="st"></param>
        [DllImport("Kernel32.dll")]
        public static extern void SetLocalTime(SystemTime st);
        /// <summary>
        /// 传入Datetime的值，供上面的函数引用
        /// </summary>
        /// <param name="date">20050810</param>
        public static void SetLocalTime(DateTime date)
        {
            // Reading the current local time first leaves DayOfWeek and vMilliseconds at the
            // clock's present values, since only year through second are copied from date below.
            SystemTime st = new SystemTime();
            //得到构造函数的值
            GetLocalTime(st);
            //修改需要改变的值
            st.vYear = (ushort)date.Year;
            st.vMonth = (ushort)date.Month;
            st.vDay = (ushort)date.Day;
            st.vHour = (ushort)date.Hour;
            st.vMinute = (ushort)date.Minute;
            st.vSecond = (ushort)date.Second;
            SetLocalTime(st);
        }
        /// <summary>
        /// DataTime 转化为时间戳（毫秒），起点与 GetTimeStamp 相同
        /// </summary>
        public static long GetTimeStampMilliSecond(DateTime dateTime)
        {
            // The epoch value has an unspecified Kind and no time-zone conversion is done, so the
            // result is measured from 1970-01-01 in whatever zone dateTime already uses. The
            // fractional part is cut off by the cast.
            return (long)(dateTime - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds;
        }

        /// <summary>
        /// DataTime 转化为时间戳（秒）
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static long GetTimeStamp(DateTime dateTime)
        {
            // Example: 1970-01-02 00:00:30 gives 86430; dates before 1970 give negative values.
            TimeSpan ts = dateTime - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return (long)ts.TotalSeconds;
        }

        /// <summary>
        /// 将时间戳（秒）转换为本地时区日期
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public static DateTime GetDateTime(long second)
        {
            // The epoch is shifted by the current zone's offset before the seconds are added, so
            // this reverses a stamp taken from a UTC time.
            System.DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
            return time.AddSeconds(second);
        }
        /// <summary>
        /// 将时间戳转换为本地日期类型
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeForLocal(long second)
        {
            // No zone shift here: this is the exact inverse of GetTimeStamp for a stamp taken from
            // a local time.
            DateTime dt_1970 = new DateTime(1970, 1, 1, 0, 0, 0);
            return dt_1970.AddSeconds(second);
        }
        #endregion

        #region 中国农历相关函数

        /// <summary>
        /// Shared by all lunar helpers; every one of them calls it with a date that must lie in its
        /// supported range or it throws.
        /// </summary>
        private static ChineseLunisolarCalendar china = new ChineseLunisolarCalendar();

        /// <summary>
        /// Keys are "MMdd" strings. gHoliday is matched against Gregorian dates, nHoliday against
        /// lunar month/day after the leap-month adjustment in GetChinaHoliday.
        /// </summary>
        private static Hashtable gHoliday = new Hashtable();
        private static Hashtable nHoliday = new Hashtable();
        /// <summary>
        /// JQ and JQData are parallel 24-entry arrays; GetSolarTerm pairs entry i of the offset
        /// table with entry i of the name table.
        /// </summary>
        private static string[] JQ = { "小寒", "大寒", "立春", "雨水", "惊蛰", "春分", "清明", "谷雨", "立夏", "小满", "芒种", "夏至", "小暑", "大暑", "立秋", "处暑", "白露", "秋分", "寒露", "霜降", "立冬", "小雪", "大雪", "冬至" };
        private static int[] JQData = { 0, 21208, 42467, 63836, 85337, 107014, 128867, 150921, 173149, 195551, 218072, 240693, 263343, 285989, 308563, 331033, 353350, 375494, 397447, 419210, 440795, 462224, 483532, 504758 };

        /// <summary>
        /// Runs once before first use, so the Hashtable.Add calls cannot meet a duplicate key on a
        /// later call.
        /// </summary>
        static DateTimeUtil()
        {
            gHoliday.Add("0101", "元旦");
            gHoliday.Add("0214", "情人节");
            gHoliday.Add("0305", "雷锋日");
            gHoliday.Add("0308", "妇女节");
            gHoliday.Add("0312", "植树节");
            gHoliday.Add("0315", "消费者权益日");
            gHoliday.Add("0401", "愚人节");
            gHoliday.Add("0501", "劳动节");
            gHoliday.Add("0504", "青年节");
            gHoliday.Add("0601", "儿童节");
            gHoliday.Add("0618", "父亲节");
            gHoliday.Add("0701", "建党节");
            gHoliday.Add("0801", "建军节");
            gHoliday.Add("0910", "教师节");
            gHoliday.Add("1001", "国庆节");

            gHoliday.Add("1224", "平安夜");
            gHoliday.Add("1225", "圣诞节");

            nHoliday.Add("0101", "春节");
            nHoliday.Add("0115", "元宵节");
            nHoliday.Add("0505", "端午节");
            nHoliday.Add("0815", "中秋节");
            nHoliday.Add("0909", "重阳节");
            nHoliday.Add("1208", "腊八节");
        }

        /// <summary>
        /// 返回农历 年月日
        /// </summary>
        /// <param name="dt">公历日期</param>
        /// <returns></returns>
        public static string GetChinaMonthAndDay(DateTime dt)
        {
            // The range check comes first, so an out-of-range date gets this message instead of an
            // exception from the calendar calls below.
            if (dt > china.MaxSupportedDateTime || dt < china.MinSupportedDateTime)
            {
                throw new Exception("日期超出范围！必须在" + china.MinSupportedDateTime.ToString("yyyy-MM-dd") +
                    "到" + china.MaxSupportedDateTime.ToString("yyyy-MM-dd") + "之间！");
            }

            // Output order is month, day, then an optional solar term in parentheses, a Gregorian
            // holiday and a lunar holiday, each appended only when non-empty.
            string str = GetChinaMonth(dt) + GetChinaDay(dt);

            string strTerm = GetSolarTerm(dt);
            if (strTerm != "")
            {
                str = str + " (" + strTerm + ")";
            }

            string strHoliday = GetHoliday(dt);
            if (strHoliday != "")
            {
                str = str + " " + strHoliday;
            }

            string strChinaHoliday = GetChinaHoliday(dt);
            if (strChinaHoliday != "")
            {
                str = str + " " + strChinaHoliday;
            }

            return str;
        }

        /// <summary>
        /// 返回农历文字描述：如甲戌年二月廿六
        /// </summary>
        /// <param name="dt">公历date</param>
        /// <returns></returns>
        public static string GetChinaDate(DateTime dt)
        {
            if (dt > china.MaxSupportedDateTime || dt < china.MinSupportedDateTime)
            {
                throw new Exception("日期超出范围！必须在" + china.MinSupportedDateTime.ToString("yyyy-MM-dd") +
                    "到" + china.MaxSupportedDateTime.ToString("yyyy-MM-dd") + "之间！");
            }

            // Same as GetChinaMonthAndDay, but led by the GetChinaYear text and a space.
            string str = string.Format("{0} {1}{2}", GetChinaYear(dt), GetChinaMonth(dt), GetChinaDay(dt));

            string strTerm = GetSolarTerm(dt);
            if (strTerm != "")
            {
                str = str + " (" + strTerm + ")";
            }

            string strHoliday = GetHoliday(dt);
            if (strHoliday != "")
            {
                str = str + " " + strHoliday;
            }

            string strChinaHoliday = GetChinaHoliday(dt);
            if (strChinaHoliday != "")
            {
                str = str + " " + strChinaHoliday;
            }

            return str;
        }

        /// <summary>
        /// 返回农历 年
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string GetChinaYear(DateTime dt)
        {
            int Year = china.GetSexagenaryYear(dt);
            // Index 0 is padding because the calendar returns stems 1..10 and branches 1..12.
            string[] Gan = { " ", "甲", "乙", "丙", "丁", "戊", "己", "庚", "辛", "壬", "癸" };
            string[] Zhi = { " ", "子", "丑", "寅", "卯", "辰", "巳", "午", "未", "申", "酉", "戌", "亥" };
            string[] Animal = { " ", "鼠", "牛", "虎", "兔", "龙", "蛇", "马", "羊", "猴", "鸡", "狗", "猪" };

            int y = china.GetYear(dt);

            int gan = china.GetCelestialStem(Year);
            int zhi = china.GetTerrestrialBranch(Year);

            // Layout is [animal], stem, branch, then the lunar year number; a date in lunar 1994
            // gives "[狗]甲戌1994".
            return String.Format("[{1}]{2}{3}{0}", y, Animal[zhi], Gan[gan], Zhi[zhi]);
        }

        /// <summary>
        /// 返回农历月
        /// </summary>
        /// <param name="dt"></param>
        /// <returns>二月</returns>
        public static string GetChinaMonth(DateTime dt)
        {
            int y = china.GetYear(dt);
            int m = china.GetMonth(dt);
            // GetLeapMonth returns the ordinal of the leap month in a 13-month year, or 0. If the
            // leap month follows month 4 it returns 5, so m 5 is the leap month and m 6..13 are
            // the regular months 5..12.
            int leapMonth = china.GetLeapMonth(y);
            bool isLeapMonth = (m == leapMonth);
            // After the shift m is in 1..12. Example: leap ordinal 5, m = 5 becomes 4 and shows as
            // 闰四月; m = 13 becomes 12 and shows as 腊月.
            if (leapMonth != 0 && m >= leapMonth)
            {
                m--;
            }
            string[] Month = { "正", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
            string str = isLeapMonth ? "闰" : "";
            if (m <= 10)
            {
                str += Month[m - 1].ToString();
            }
            else if (m == 11)
            {
                str += "十一";
            }
            else
            {
                str += "腊";
            }
            return str + "月";
        }

        /// <summary>
        /// 返回农历天
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string GetChinaDay(DateTime dt)
        {
            int d = china.GetDayOfMonth(dt);
            string[] Day = { "初", "十", "廿", "三" };
            string[] Date ={ "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
            string str;
            // 20 and 30 are special-cased; the general rule would give 廿十 and 三十 from the
            // tens/units split.
            if (d == 20)
            {
                str = "二十";
            }
            else if (d == 30)
            {
                str = "三十";
            }
            else
            {
                // Tens prefix from (d-1)/10 and unit from (d-1)%10: d = 1 gives 初一, d = 10 gives
                // 初十, d = 11 gives 十一, d = 21 gives 廿一.
                str = Day[(d - 1) / 10].ToString();
                str += Date[(d - 1) % 10].ToString();
            }
            return str;
        }

        /// <summary>
        /// 返回二十四节气
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string GetSolarTerm(DateTime dt)
        {
            DateTime baseDateAndTime = new DateTime(1900, 1, 6, 2, 5, 0);
            string strReturn = "";

            int y = dt.Year;
            // Each of the 24 term instants is found from a fixed base time plus a per-year
            // multiple of one constant and that term's JQData offset.
            for (int i = 1; i <= 24; i++)
            {
                double minutes = 525948.76 * (y - 1900) + JQData[i - 1];
                DateTime newDate = baseDateAndTime.AddMinutes(minutes);
                // Only the day of year is compared, so the term instant is matched by day alone.
                // Returns "" when no term falls on that day; if several did, the last one checked
                // wins.
                if (newDate.DayOfYear == dt.DayOfYear)
                {
                    strReturn = JQ[i - 1];
                }
            }

            return strReturn;
        }

        /// <summary>
        /// 返回公历节日
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string GetHoliday(DateTime dt)
        {
            string strReturn = "";

            // Month and day are zero-padded to form the "MMdd" key, e.g. March 8 gives "0308".
            object gFtv = gHoliday[dt.Month.ToString("00") + dt.Day.ToString("00")];
            if (gFtv != null)
            {
                strReturn = gFtv.ToString();
            }

            return strReturn;
        }

        /// <summary>
        /// 返回农历中国节日
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string GetChinaHoliday(DateTime dt)
        {
            string strReturn = "";

            int y = china.GetYear(dt);
            int m = china.GetMonth(dt);
            int leapMonth = china.GetLeapMonth(y);
            int d = china.GetDayOfMonth(dt);

            // The last day of the lunar year is 除夕 and is checked first, so it is never combined
            // with a table holiday.
            if (china.GetDayOfYear(dt) == china.GetDaysInYear(y))
            {
                strReturn = "除夕";
            }
            else
            {
                // Days inside the leap month never match a lunar holiday. Otherwise m is shifted
                // back as in GetChinaMonth: leap ordinal 5, m = 6, d = 5 gives key "0505", 端午节.
                if (leapMonth != m)
                {
                    if (leapMonth != 0 && m >= leapMonth)
                    {
                        m--;
                    }

                    object cFtv = nHoliday[m.ToString("00") + d.ToString("00")];
                    //农历节日不连续的判断
                    if (cFtv != null)
                    {
                        if (strReturn == "")
                        {
                            strReturn = cFtv.ToString();
                        }
                        else
                        {
                            strReturn = strReturn + " " + cFtv.ToString();
                        }
                    }
                }
            }
            return strReturn;
        }

        /// <summary>
        /// 格里高利公历转农历公历
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DateTime ToGregorianCalendar(DateTime dt)
        {
            DateTime newDt = dt;
            // A fresh calendar instance is used here rather than the shared field.
            ChineseLunisolarCalendar chinaCal = new ChineseLunisolarCalendar();
            //得到格里高利公历日期所对应的农历日期的年月日数据
            int y = dt.Year;
            int m = dt.Month;
            int day = dt.Day;
            // In a year with a leap month, the months from the leap one on count one further.
            int leapMonth = chinaCal.GetLeapMonth(y);
            if (leapMonth > 0 && m >= leapMonth)
            {
                // Example: leap ordinal 5 and input month 5 passes month 6 to the calendar; input
                // month 4 passes 4. ToDateTime throws if the day exceeds that lunar month's length
                // or the year is out of range.
                newDt = chinaCal.ToDateTime(y, m + 1, day, 0, 0, 0, 0);
            }
            else
            {
                newDt = chinaCal.ToDateTime(y, m, day, 0, 0, 0, 0);
            }

            return newDt;
        }
        #endregion
    }
}
