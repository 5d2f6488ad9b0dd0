/*
 * Disguises a positive amount below 100,000,000 as a larger decimal and turns it back. `Encode`
 * maps each digit of the integer part through one of three digit tables, chosen by the integer
 * part's length, and writes the digits in reverse order. It keeps the fraction part unchanged and
 * puts random filler digits plus a head digit in front, so the integer part is built to nine
 * digits. `Decode` maps the first digit through `DecodeTable1` to choose its table and how many
 * trailing integer digits to read back. All six tables are built lazily from their pair strings.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DALLALIN.RMS.Common.Utils
{
    public static class AmountCodec
    {
        /// <summary>
        /// Each table is built on first use by double-checked locking on the shared `tableLock`.
        /// The inner null check stops two threads from both filling the dictionary. A duplicate key
        /// in a pair string would make `Add` throw.
        /// </summary>
        private static Dictionary<int, int> _encodeTable1 = null;
        private static Dictionary<int, int> EncodeTable1
        {
            get
            {
                if (_encodeTable1 == null)
                {
                    lock (tableLock)
                    {
                        if (_encodeTable1 == null)
                        {
                            _encodeTable1 = new Dictionary<int, int>();
                            foreach (var item in encodeTable1Pairs.Split(','))
                            {
                                _encodeTable1.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _encodeTable1;
            }
        }

        /// <summary>
        /// Each comma-separated entry "a|b" maps digit a to digit b. Every table is keyed by the
        /// digits 0-9.
        /// </summary>
        private static string encodeTable1Pairs = "1|9,2|5,3|4,5|3,6|7,7|1,8|2,9|6,0|0,4|8";

        private static Dictionary<int, int> _decodeTable1 = null;
        private static Dictionary<int, int> DecodeTable1
        {
            get
            {
                if (_decodeTable1 == null)
                {
                    lock (tableLock)
                    {
                        if (_decodeTable1 == null)
                        {
                            _decodeTable1 = new Dictionary<int, int>();
                            foreach (var item in decodeTable1Pairs.Split(','))
                            {
                                _decodeTable1.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _decodeTable1;
            }
        }

        private static string decodeTable1Pairs = "9|1,5|2,4|3,3|5,7|6,1|7,2|8,6|9,0|0,8|4";
        private static Dictionary<int, int> _encodeTable2 = null;
        private static Dictionary<int, int> EncodeTable2
        {
            get
            {
                if (_encodeTable2 == null)
                {
                    lock (tableLock)
                    {
                        if (_encodeTable2 == null)
                        {
                            _encodeTable2 = new Dictionary<int, int>();
                            foreach (var item in encodeTable2Pairs.Split(','))
                            {
                                _encodeTable2.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _encodeTable2;
            }
        }
        private static string encodeTable2Pairs = "1|5,2|4,3|9,5|7,6|1,7|3,8|6,9|8,0|0,4|2";
        private static Dictionary<int, int> _decodeTable2 = null;
        private static Dictionary<int, int> DecodeTable2
        {
            get
            {
                if (_decodeTable2 == null)
                {
                    lock (tableLock)
                    {
                        if (_decodeTable2 == null)
                        {
                            _decodeTable2 = new Dictionary<int, int>();
                            foreach (var item in decodeTable2Pairs.Split(','))
                            {
                                _decodeTable2.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _decodeTable2;
            }
        }
        private static string decodeTable2Pairs = "5|1,4|2,9|3,7|5,1|6,3|7,6|8,8|9,0|0,2|4";
        private static Dictionary<int, int> _encodeTable3 = null;
        private static Dictionary<int, int> EncodeTable3
        {
            get
            {
                if (_encodeTable3 == null)
                {
                    lock (tableLock)
                    {
                        if (_encodeTable3 == null)
                        {
                            _encodeTable3 = new Dictionary<int, int>();
                            foreach (var item in encodeTable3Pairs.Split(','))
                            {
                                _encodeTable3.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _encodeTable3;
            }
        }

        private static string encodeTable3Pairs = "1|8,2|6,3|2,5|1,6|9,7|5,8|4,9|3,0|0,4|7";
        private static Dictionary<int, int> _decodeTable3 = null;
        private static Dictionary<int, int> DecodeTable3
        {
            get
            {
                if (_decodeTable3 == null)
                {
                    lock (tableLock)
                    {
                        if (_decodeTable3 == null)
                        {
                            _decodeTable3 = new Dictionary<int, int>();
                            foreach (var item in decodeTable3Pairs.Split(','))
                            {
                                _decodeTable3.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _decodeTable3;
            }
        }
        private static string decodeTable3Pairs = "8|1,6|2,2|3,1|5,9|6,5|7,4|8,3|9,0|0,7|4";
        /// <summary>
        /// A single lock guards the lazy building of all six tables.
        /// </summary>
        private static readonly object tableLock = new Object();
        /// <summary>
        /// Amounts at or above this value are not encoded. Decode treats anything at or above it as
        /// encoded and anything below as plain.
        /// </summary>
        private static readonly decimal AmountLimit = 100000000;
        /// <summary>
        /// 金额编码
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static decimal Encode(decimal amount)
        {
            #region jinge
            // Zero and negative amounts pass through unchanged, and amounts too large to fit the
            // nine-digit layout become 0.
            if (amount <= 0)
                return amount;
            if (amount >= AmountLimit)
                return 0;
            var amountText = amount.ToString();
            var result = new System.Text.StringBuilder();
            string fractionPart = "";
            string integerPart = "";
            // Only the integer part is disguised. The fraction keeps the decimal's scale, so 12.50
            // keeps "50".
            if (amountText.Contains("."))
            {
                var parts = amountText.Split('.');
                integerPart = parts[0];
                fractionPart = parts[1];
            }
            else
                integerPart = amountText;
            int len = integerPart.Length;
            Dictionary<int, int> table = new Dictionary<int, int>();
            // The length of the integer part, from 1 to 8 here, picks the table: 1 digit uses
            // table 1, 2 digits table 2, and 3 to 8 digits table 3.
            if (len == 1)
                table = EncodeTable1;
            else if (len == 2)
                table = EncodeTable2;
            else
                table = EncodeTable3;
            char[] digits = integerPart.ToCharArray();
            // Walking from the last digit to the first writes the mapped digits in reverse order:
            // for "123", the mapped 3 comes first and the mapped 1 last.
            for (var i = digits.Length - 1; i >= 0; i--)
            {
                int digit = digits[i] - 48;
                result.Append(table[digit]);
            }
            if (fractionPart.Length > 0)
                result.Append(".").Append(fractionPart);

            // The head digit records the integer length through `EncodeTable1`, and `Decode` reads
            // it back from the first position.
            var head = EncodeTable1[len];
            // Together with the head digit and the `len` mapped digits, the 8 − `len` filler
            // digits make nine. For `len` = 3, `fillerCount` is 6 and the loop inserts five
            // digits.
            var fillerCount = 9 - len;
            var filler = Math.Abs(Guid.NewGuid().GetHashCode());
            // Each step inserts `filler % (i + 1)` at the front, a single digit from 0 to i, so
            // the last one inserted ends up just after the head. The 99 added each step varies the
            // digits drawn from one random start.
            for (var i = 1; i < fillerCount; i++)
            {
                filler += 99;
                result.Insert(0, filler % (i + 1));
            }
            // The head goes in last so that it sits at position 0, where `Decode` looks for it.
            result.Insert(0, head.ToString());
            try
            {
                // On a parse failure, the error is logged and the plain amount is returned.
                return decimal.Parse(result.ToString());
            }
            catch (Exception ex)
            {
                LogUtil.Error("金额错误", ex);
                return amount;
            }
            #endregion
        }
        /// <summary>
        /// 金额解码
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static decimal Decode(decimal amount)
        {
            #region jinge的反义
            // Plain amounts, including anything below the limit, are returned untouched, so
            // decoding a value that was never encoded is harmless.
            if (amount <= 0)
                return amount;
            if (amount < AmountLimit)
                return amount;
            var amountText = amount.ToString();
            var result = new System.Text.StringBuilder();
            string fractionPart = "";
            string integerPart = "";
            if (amountText.Contains("."))
            {
                var parts = amountText.Split('.');
                integerPart = parts[0];
                fractionPart = parts[1];
            }
            else
                integerPart = amountText;
            char[] digits = integerPart.ToCharArray();
            // The first integer digit is mapped through `DecodeTable1`. Its result selects the
            // table below and the starting index of the loop.
            int head = DecodeTable1[digits[0] - 48];
            Dictionary<int, int> table = new Dictionary<int, int>();
            // A head of 1 picks table 1, 2 picks table 2, and any other value table 3, matching
            // Encode's choice by length.
            if (head == 1)
                table = DecodeTable1;
            else if (head == 2)
                table = DecodeTable2;
            else
                table = DecodeTable3;

            // Reading from the end back to index 9 − head takes the last `head` digits of the
            // nine-digit integer part and reverses them again. For a head of 3, i runs 8, 7, 6,
            // and the filler digits before that index are skipped.
            for (var i = digits.Length - 1; i >= 9 - head; i--)
            {
                int digit = digits[i] - 48;
                result.Append(table[digit]);
            }
            if (fractionPart.Length > 0)
                result.Append(".").Append(fractionPart);
            // The fraction part is appended unchanged, as `Encode` kept it.
            return decimal.Parse(result.ToString());
            #endregion
        }
        public static decimal ToEncodedAmount(this decimal amount)
        {
            // The amount is passed through `ToFixed(2)` before encoding, so the fraction that is
            // carried over is the one `ToFixed` produces.
            amount = amount.ToFixed(2);
            return Encode(amount);
        }
        public static decimal ToDecodedAmount(this decimal amount)
        {
            return Decode(amount);
        }
    }
}
