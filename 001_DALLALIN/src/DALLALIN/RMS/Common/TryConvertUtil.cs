/*
 * Converts loosely typed values, such as database fields, to numbers, bool, DateTime and string.
 * Most converters return a caller-given default when the input is null, DBNull or does not parse.
 * Most of them parse value.ToString() with the target type's TryParse under the current culture,
 * while ToInt, ToUInt and ToInt64 first cast a boxed decimal or float directly, cutting off the
 * fraction. The one-argument overloads pass a fixed default: int.MinValue for ToInt, 0 for the
 * other numbers, false, DateTime.MinValue or an empty string. Helpers at the end turn decimals,
 * file sizes and times into text.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace DALLALIN.RMS.Common
{
    /// <summary>
    /// 类型转换类
    /// </summary>
    public static class TryConvertUtil
    {
        #region "ToInt"

        /// <summary>
        /// 将对象转换为int类型，如果转换失败则返回指定的默认值。
        /// </summary>
        /// <param name="value">要转换的对象。</param>
        /// <param name="defValue">转换失败时返回的默认值。</param>
        /// <returns>转换后的整数值，或者是默认值。</returns>
        public static int ToInt(object value, int defValue)
        {
            // 如果value为null或者是数据库的DBNull，则返回默认值
            if (value == null || Convert.IsDBNull(value))
            {
                return defValue;
            }

            int result = 0;
            //如果是小数直接直接转成int类型判断
            if (value is Decimal)
            {
                // The explicit decimal to int conversion cuts the fraction toward zero, e.g. 3.9m
                // gives 3 and -3.9m gives -3; a decimal outside the int range throws
                // OverflowException instead of returning defValue.
                return (int)(decimal)value;
            }

            // 如果是小数 直接转成int类型判断 此时对象可能以元素的方式保存
            if (value is Single)
            {
                // A boxed float is cut the same way, so 2.7f gives 2. A boxed double has no such
                // branch: 2.5 becomes text like 2.5, which int.TryParse rejects, so defValue comes
                // back.
                return (int)(float)value;
            }


            // 尝试将对象转换为int，如果失败则返回默认值
            if (!int.TryParse(value.ToString(), out result))
            {
                // Reached for text that is not a whole number in int range, e.g. "12.0", "abc" or
                // "3000000000"; " 12 " still parses because surrounding white space is allowed.
                return defValue;
            }
            return result;
        }

        /// <summary>
        /// 对象转换int型，如果转换失败返回MinValue
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static int ToInt(object obj)
        {
            // int.MinValue marks failure so that it can be told apart from a real 0.
            return ToInt(obj, int.MinValue);
        }
        #endregion

        #region ToUInt

        /// <summary>
        /// 将对象转换为uint类型。
        /// </summary>
        /// <param name="value">要转换的对象。</param>
        /// <returns>转换后的无符号整数。</returns>
        public static uint ToUInt(object value)
        {
            // Here the failure default is 0, so a failed conversion and a real 0 look the same.
            return ToUInt(value, 0);
        }

        /// <summary>
        /// 将对象转换为uint类型，如果转换失败则返回默认值。
        /// </summary>
        /// <param name="value">要转换的对象。</param>
        /// <param name="defaultValue">转换失败时返回的默认值。</param>
        /// <returns>转换后的无符号整数，或者默认值。</returns>
        public static uint ToUInt(object value, uint defaultValue)
        {
            // 如果value为null或者是数据库的DBNull，则返回默认值
            if (value == null || Convert.IsDBNull(value))
            {
                return defaultValue;
            }

            uint result = 0;
            //如果是小数直接直接转成int类型判断
            if (value is Decimal)
            {
                // Same truncation as ToInt, but the range check is for uint: -1m throws
                // OverflowException, while -0.5m cuts to 0 and passes.
                return (uint)(decimal)value;
            }

            // 如果是小数 直接转成int类型判断 此时对象可能以元素的方式保存
            if (value is Single)
            {
                return (uint)(float)value;
            }

            // 尝试将对象转换为uint，如果失败则返回默认值
            if (!uint.TryParse(value.ToString(), out result))
            {
                // Negative text such as "-1" fails uint.TryParse and gives defaultValue.
                return defaultValue;
            }
            return result;
        }
        #endregion

        #region ToTinyInt

        public static byte ToTinyInt(object value, byte defValue)
        {
            if (value == null || Convert.IsDBNull(value))
                return defValue;

            byte result = 0;
            // Only 0 to 255 parse, so "256", "-1" and "1.5" give defValue.
            if (!Byte.TryParse(value.ToString(), out result))
                return defValue;

            return result;
        }

        public static byte ToTinyInt(object value)
        {
            return ToTinyInt(value, 0);
        }

        #endregion

        #region ToLong

        /// <summary>
        /// 将对象转换为long类型，如果失败则返回默认值。
        /// </summary>
        /// <param name="value">要转换的对象。</param>
        /// <param name="defValue">转换失败时的默认值。</param>
        /// <returns>转换后的长整型数值，或者默认值。</returns>
        public static long ToLong(object value, long defValue = 0)
        {
            if (value == null || Convert.IsDBNull(value))
            {
                return defValue;
            }

            long result = 0;
            // Unlike ToInt64, there is no decimal or float branch here: a boxed 5.0m becomes
            // "5.0", fails the parse and gives defValue, where ToInt64 returns 5.
            if (!long.TryParse(value.ToString(), out result))
            {
                return defValue;
            }

            return result;
        }

        /// <summary>
        /// 将对象转换为Int64类型，如果失败则返回默认值。
        /// </summary>
        /// <param name="value">要转换的对象。</param>
        /// <param name="defValue">转换失败时的默认值。</param>
        /// <returns>转换后的Int64值，或者默认值。</returns>
        public static long ToInt64(object value, long defValue = 0)
        {
            if (value == null || Convert.IsDBNull(value))
            {
                return defValue;
            }

            long result = 0;

            //如果是小数直接直接转成int类型判断
            if (value is Decimal)
            {
                // Cuts the fraction like ToInt, e.g. 7.99m gives 7; a value beyond the long range
                // throws OverflowException.
                return (long)(decimal)value;
            }

            // 如果是小数 直接转成int类型判断 此时对象可能以元素的方式保存
            if (value is Single)
            {
                return (long)(float)value;
            }


            if (!long.TryParse(value.ToString(), out result))
            {
                return defValue;
            }

            return result;
        }

        /// <summary>
        /// 将对象转换为uint64类型，如果失败则返回默认值。
        /// </summary>
        /// <param name="value">要转换的对象。</param>
        /// <param name="defValue">转换失败后的默认值。</param>
        /// <returns>转换后的uint64值，或者默认值。</returns>
        public static ulong ToUInt64(object value, ulong defValue)
        {
            if (value == null || Convert.IsDBNull(value))
            {
                return defValue;
            }

            ulong result = 0u;
            // Negative text fails ulong.TryParse and gives defValue.
            if (!ulong.TryParse(value.ToString(), out result))
            {
                return defValue;
            }

            return result;
        }
        #endregion

        #region ToSbyte
        /// <summary>
        /// 将对象转换为sbyte类型，如果转换失败则返回默认值。
        /// </summary>
        /// <param name="value">要转换的对象。</param>
        /// <param name="defValue">转换失败时的默认值。</param>
        /// <returns>转换后的sbyte值，或者默认值。</returns>
        public static sbyte ToSbyte(object value, sbyte defValue)
        {
            if (value == null || Convert.IsDBNull(value))
                return defValue;

            sbyte result = 0;
            // sbyte accepts -128 to 127, so "128" gives defValue.
            if (!sbyte.TryParse(value.ToString(), out result))
                return defValue;

            return result;
        }
        #endregion

        #region ToSmallInt
        public static short ToSmallInt(object value, short defValue)
        {
            if (value == null || Convert.IsDBNull(value))
                return defValue;

            short result = 0;
            // Parses -32768 to 32767, the same rule as ToShort.
            if (!Int16.TryParse(value.ToString(), out result))
                return defValue;

            return result;
        }

        public static short ToSmallInt(object value)
        {
            return ToSmallInt(value, 0);
        }
        #endregion

        #region ToDecimal
        /// <summary>
        /// 将对象转换为decimal类型，如果转换失败则返回默认值。
        /// </summary>
        /// <param name="value">要转换的对象。</param>
        /// <param name="defValue">转换失败时的默认值。</param>
        /// <returns>转换后的decimal值，或者默认值。</returns>
        public static decimal ToDecimal(object value, decimal defValue)
        {
            if (value == null || Convert.IsDBNull(value))
                return defValue;

            decimal result = 0.00m;
            // Decimal.TryParse uses a number style without exponents, so "1E3" fails, and its
            // separators come from the current culture, so the same text can parse differently per
            // culture.
            if (!Decimal.TryParse(value.ToString(), out result))
                return defValue;

            return result;
        }

        public static decimal ToDecimal(object value)
        {
            return ToDecimal(value, 0.00m);
        }
        #endregion

        #region ToFloat
        public static float ToFloat(object value, float defValue)
        {
            if (value == null || Convert.IsDBNull(value))
                return defValue;

            float result = 0f;
            // float.TryParse allows exponents, so "1E3" gives 1000.
            if (!float.TryParse(value.ToString(), out result))
                return defValue;

            return result;
        }

        public static float ToFloat(object value)
        {
            return ToFloat(value, 0f);
        }
        #endregion

        #region ToShort
        public static short ToShort(object value, short defValue)
        {
            if (value == null || Convert.IsDBNull(value))
                return defValue;

            short result = 0;
            // Same parse as ToSmallInt, but this type has no one-argument ToShort.
            if (!short.TryParse(value.ToString(), out result))
                return defValue;

            return result;
        }
        #endregion

        #region ToBigInt
        public static long ToBigInt(object value, long defValue)
        {
            if (value == null || Convert.IsDBNull(value))
                return defValue;

            long result = 0;
            // Same rule as ToLong: text with a decimal point, such as a boxed 5.0m, gives
            // defValue.
            if (!Int64.TryParse(value.ToString(), out result))
                return defValue;

            return result;
        }

        public static long ToBigInt(object value)
        {
            return ToBigInt(value, 0L);
        }
        #endregion

        #region ToDouble
        /// <summary>
        /// 将对象转换为double类型。
        /// </summary>
        /// <param name="value">要转换的对象。</param>
        /// <param name="defValue">转换失败时的默认值。</param>
        /// <returns>转换后的double值或默认值。</returns>
        public static double ToDouble(object value, double defValue)
        {
            // 如果value为null或者是数据库的DBNull，则直接返回默认值
            if (value == null || Convert.IsDBNull(value))
                return defValue;

            double result = 0.00d;
            // Exponent text such as "1E-05" parses here, and so does text with a fraction that
            // ToInt would reject.
            if (!Double.TryParse(value.ToString(), out result))
                return defValue;

            return result;
        }
        #endregion

        #region "ToBool"
        /// <summary>
        /// Try转换成Bool类型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static bool ToBool(object value, bool defValue)
        {
            if (value == null || Convert.IsDBNull(value))
                return defValue;
            if (value != null)
            {
                // Compare with ignoreCase true matches "true", "TRUE" or "1"; a boxed bool becomes
                // "True" or "False" and matches as well.
                if (string.Compare(value.ToString(), "true", true) == 0 || string.Compare(value.ToString(), "1", true) == 0)
                    return true;
                if (string.Compare(value.ToString(), "false", true) == 0 || string.Compare(value.ToString(), "0", true) == 0)
                    return false;
            }
            // Any other text, such as "yes" or "2", falls through to defValue.
            return defValue;
        }

        /// <summary>
        /// 转换成Bool类型，错误返回false
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ToBool(object value)
        {
            return ToBool(value, false);
        }
        #endregion



        #region "ToDateTime"

        /// <summary>
        /// Try转换成DateTime类型
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime ToDateTime(object value)
        {
            return ToDateTime(value, DateTime.MinValue);
        }

        /// <summary>
        /// Try转换成DateTime类型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static DateTime ToDateTime(object value, DateTime defValue)
        {
            if (value == null || Convert.IsDBNull(value))
                return defValue;

            // A dictionary must carry Year, Month, Day, Hour, Minute, Second and Millisecond as
            // boxed ints. A missing key, a value of another type or an out-of-range part throws
            // here instead of returning defValue, since only the text branch falls back.
            if (value is Dictionary<string, object>)
            {
                var dateParts = value as Dictionary<string, object>;
                return new DateTime((int)dateParts["Year"], (int)dateParts["Month"], (int)dateParts["Day"], (int)dateParts["Hour"], (int)dateParts["Minute"], (int)dateParts["Second"], (int)dateParts["Millisecond"]);
            }
            else
            {
                DateTime result = DateTime.MinValue;
                // The text branch parses with the current culture and returns defValue when the
                // text is not a date.
                if (!DateTime.TryParse(value.ToString(), out result))
                    return defValue;
                return result;
            }
        }
        #endregion

        #region "ToString"
        /// <summary>
        /// Try转换成String类型
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToString(object value)
        {
            return ToString(value, string.Empty);
        }
        /// <summary>
        /// Try转换成String类型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static string ToString(object value, string defValue)
        {
            if (value == null || Convert.IsDBNull(value))
                return defValue;
            return value.ToString();
        }
        #endregion

        #region
        /// <summary>
        /// decimal保留N位小数,不进行四舍五入
        /// </summary>
        /// <param name="d"> decimal类型的数</param>
        /// <param name="n"> 要保留几位小数，0为不保留</param>
        /// <returns> 固定几位字符串</returns>
        public static string CutDecimalWithN(decimal d, int n)
        {
            // A decimal keeps its scale in ToString, so 1.50m gives "1.50", and the trailing zeros
            // count as digits.
            string text = d.ToString();
            int i = text.IndexOf(".");
            // With no point (e.g. 5m) or fewer than n digits after it, the F format pads with
            // zeros. For example, 1.5m with n 3 is text "1.5" of length 3, which is below 1 + 3 +
            // 1, so the result is "1.500"; 5m with n 2 gives "5.00".
            if (i == -1 || text.Length < i + n + 1)
            {
                text = string.Format("{0:F" + n.ToString() + "}", d);
            }
            else
            {
                int j = i;
                if (n != 0)
                {
                    // Keeps the point plus n digits: in 2.999m with n 2 the point is at 1, so j is
                    // 4 and the result is "2.99"; with n 0, j stays at the point and 2.999m gives
                    // "2".
                    j = i + n + 1;
                }
                text = text.Substring(0, j);
            }
            return text;
        }

        /// <summary>
        /// double保留N位小数,不进行四舍五入
        /// </summary>
        /// <param name="d"> double类型的数 </param>
        /// <param name="n"> 要保留几位小数，0为不保留</param>
        /// <returns> 固定几位字符串</returns>
        public static string CutDoubleWithN(double d, int n)
        {
            // Works the same way on the text of d, e.g. 2.999 with n 2 gives "2.99". Exponent text,
            // such as 1.5E-05 for 0.000015, is written out in plain digits first.
            string text = d.ToString();
            if (text.Contains("E"))
                text = d.ToString("0.##############################");
            int i = text.IndexOf(".");
            // Same branch rule as CutDecimalWithN, applied to the text of the double; 2.5 with n 3
            // gives "2.500".
            if (i == -1 || text.Length < i + n + 1)
            {
                text = string.Format("{0:F" + n.ToString() + "}", d);
            }
            else
            {
                int j = i;
                if (n != 0)
                {
                    j = i + n + 1;
                }
                text = text.Substring(0, j);
            }
            return text;
        }
        #endregion

        #region 文件大小转换
        /// <summary>
        /// 文件大小转换
        /// </summary>
        /// <param name="lengthOfDocument"></param>
        /// <returns></returns>
        public static string ToFileLengthDescription(long lengthOfDocument)
        {
            // Below 1024 bytes the count is shown as it is, e.g. 512 gives "512B"; negative sizes
            // also land here.
            if (lengthOfDocument < 1024)
            {
                return $"{lengthOfDocument}B";
            }
            else if (lengthOfDocument >= 1024 && lengthOfDocument <= Math.Pow(1024, 2))
            {
                // 1024 through 1048576 inclusive show in KB, rounded to two places: 1536 gives
                // "1.5KB" and exactly 1048576 gives "1024KB".
                return $"{Math.Round(lengthOfDocument / Math.Pow(1024, 1), 2)}KB";
            }
            else if (lengthOfDocument > Math.Pow(1024, 2) && lengthOfDocument <= Math.Pow(1024, 3))
            {
                // Above 1048576 and up to 1073741824 bytes the unit text is M, e.g. 1572864 gives
                // "1.5M".
                return $"{Math.Round(lengthOfDocument / Math.Pow(1024, 2), 2)}M";
            }
            else
            {
                // Above 1073741824 bytes, sizes show in GB, e.g. 1610612736 gives "1.5GB".
                return $"{Math.Round(lengthOfDocument / Math.Pow(1024, 3), 2)}GB";
            }
        }
        #endregion

        #region "时间"

        /// <summary>
        /// 时间全显示
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string LongTime(DateTime dt)
        {
            // HH is the 24-hour clock; each : in the pattern is replaced by the current culture's
            // time separator, while - stays literal.
            return dt.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 时间去除秒
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string NoSecond(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// 时分
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string HoursMinuts(DateTime dt)
        {
            // Hours and minutes only, on the 24-hour clock.
            return dt.ToString("HH:mm");
        }
        #endregion
    }
}
