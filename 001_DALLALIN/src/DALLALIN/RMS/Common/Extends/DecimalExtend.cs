/*
 * Truncates and formats decimal values to a fixed number of decimal places, and parses numeric
 * strings into them. ToKeep floors through a power of ten computed with Math.Pow, while ToFixed
 * truncates toward zero through the Pow10 lookup table. The string helpers ToFixedStr, ToStrFixed
 * and ToStrDecimal are built on ToFixed, and ToKeepStr is built on ToKeep.
 */
using System;

namespace DALLALIN.RMS.Common
{
    public static class DecimalExtend
    {
        public static string DecimalToStr(this decimal d)
        {
            // The format keeps at most four decimals, rounding past them and dropping trailing
            // zeros, so 1.23456 becomes "1.2346" and 2.50 becomes "2.5".
            return d.ToString("0.####");
        }

        public static string ToKeepStr(this decimal d, bool zeroToRemove = false, int s = 2)
        {
            var value = d.ToKeep(s);
            // Trailing zeros are trimmed only when the text has a '.', so whole numbers such as
            // "100" keep their zeros. For example, 3.00 gives "3." and then "3".
            if (zeroToRemove)
            {
                var valueStr = value.ToString();
                if (valueStr.Contains("."))
                {
                    valueStr = valueStr.TrimEnd('0');
                }
                valueStr = valueStr.TrimEnd('.');

                return valueStr;
            }

            return value.ToString();
        }

        public static decimal ToKeep(this decimal d, int s = 2)
        {
            decimal m = (decimal)Math.Pow(10, s);
            // Math.Floor rounds toward negative infinity, so with s = 2, 1.239 gives 1.23 but
            // -1.239 gives -1.24.
            return Math.Floor(d * m) / m;
        }

        public static string ToFixedStr(this decimal d, int s = 2)
        {
            return d.ToFixed(s).ToString();
        }

        public static decimal ToFixed(this decimal d, int s = 2)
        {
            decimal m = DecimalExtend.Pow10(s);
            // Truncate goes toward zero, so -1.239 gives -1.23, unlike ToKeep.
            return Math.Truncate(d * m) / m;
        }

        /// <summary>
        /// Exact decimal powers of ten from 10^0 to 10^28, the largest power of ten a decimal can
        /// hold.
        /// </summary>
        private static readonly decimal[] Pow10Cache = {
            1m,                        // 10^0
            10m,                       // 10^1
            100m,                      // 10^2
            1000m,                     // 10^3
            10000m,                    // 10^4
            100000m,                   // 10^5
            1000000m,                  // 10^6
            10000000m,                 // 10^7
            100000000m,                // 10^8
            1000000000m,               // 10^9
            10000000000m,              // 10^10
            100000000000m,             // 10^11
            1000000000000m,            // 10^12
            10000000000000m,           // 10^13
            100000000000000m,          // 10^14
            1000000000000000m,         // 10^15
            10000000000000000m,        // 10^16
            100000000000000000m,       // 10^17
            1000000000000000000m,      // 10^18
            10000000000000000000m,     // 10^19
            100000000000000000000m,    // 10^20
            1000000000000000000000m,   // 10^21
            10000000000000000000000m,  // 10^22
            100000000000000000000000m, // 10^23
            1000000000000000000000000m,// 10^24
            10000000000000000000000000m,// 10^25
            100000000000000000000000000m,// 10^26
            1000000000000000000000000000m,// 10^27
            10000000000000000000000000000m // 10^28
        };

        private static decimal Pow10(int exponent) {
            // Outside 0..28 the loop is used instead. For a negative exponent it never runs and
            // returns 1, and above 28 the multiplication exceeds decimal range and throws
            // OverflowException.
            if (exponent < 0 || exponent >= Pow10Cache.Length) {
                var result = 1m;
                for (var i = 0; i < exponent; i++) {
                    result *= 10;
                }
                return result;
            }
            return Pow10Cache[exponent];
        }

        public static decimal Retain2Fix(this decimal d)
        {
            // Formats with at least two and at most eight decimals, then parses the text back, so
            // 1.5 becomes 1.50.
            return decimal.Parse(d.ToString("#.00######"));
        }

        public static decimal Retain4Fix(this decimal d)
        {
            // Same round trip with at least four and at most eight decimals, so 1.5 becomes
            // 1.5000.
            return decimal.Parse(d.ToString("#.0000####"));
        }

        public static string ToStrFixed(this string v, int s = 2)
        {
            if (!string.IsNullOrWhiteSpace(v))
            {
                // Truncates first, then pads with "F" + s, so "3.1" gives "3.10" and "3.129" gives
                // "3.12". Convert.ToDecimal throws on non-numeric text.
                return Convert.ToDecimal(v).ToFixed(s).ToString("F" + s);
            }

            // Blank input returns "0" with no decimal places, not padded like the other branch.
            return "0";
        }

        public static decimal ToStrDecimal(this string v, int s = 2)
        {
            if (!string.IsNullOrWhiteSpace(v))
            {
                return Convert.ToDecimal(v).ToFixed(s);
            }

            return decimal.Zero;
        }
    }
}
