using System;
using System.Collections.Generic;
using System.Text;

namespace DALLALIN.RMS.Common.Utils
{
    public static class emmmmm
    {
        private static Dictionary<int, int> _ep1 = null;
        private static Dictionary<int, int> ep1
        {
            get
            {
                if (_ep1 == null)
                {
                    lock (lockerAm)
                    {
                        if (_ep1 == null)
                        {
                            _ep1 = new Dictionary<int, int>();
                            foreach (var item in strep1.Split(','))
                            {
                                _ep1.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _ep1;
            }
        }

        private static string strep1 = "1|9,2|5,3|4,5|3,6|7,7|1,8|2,9|6,0|0,4|8";

        private static Dictionary<int, int> _epd1 = null;
        private static Dictionary<int, int> epd1
        {
            get
            {
                if (_epd1 == null)
                {
                    lock (lockerAm)
                    {
                        if (_epd1 == null)
                        {
                            _epd1 = new Dictionary<int, int>();
                            foreach (var item in strepd1.Split(','))
                            {
                                _epd1.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _epd1;
            }
        }

        private static string strepd1 = "9|1,5|2,4|3,3|5,7|6,1|7,2|8,6|9,0|0,8|4";
        private static Dictionary<int, int> _ep2 = null;
        private static Dictionary<int, int> ep2
        {
            get
            {
                if (_ep2 == null)
                {
                    lock (lockerAm)
                    {
                        if (_ep2 == null)
                        {
                            _ep2 = new Dictionary<int, int>();
                            foreach (var item in strep2.Split(','))
                            {
                                _ep2.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _ep2;
            }
        }
        private static string strep2 = "1|5,2|4,3|9,5|7,6|1,7|3,8|6,9|8,0|0,4|2";
        private static Dictionary<int, int> _epx2 = null;
        private static Dictionary<int, int> epx2
        {
            get
            {
                if (_epx2 == null)
                {
                    lock (lockerAm)
                    {
                        if (_epx2 == null)
                        {
                            _epx2 = new Dictionary<int, int>();
                            foreach (var item in strepx2.Split(','))
                            {
                                _epx2.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _epx2;
            }
        }
        private static string strepx2 = "5|1,4|2,9|3,7|5,1|6,3|7,6|8,8|9,0|0,2|4";
        private static Dictionary<int, int> _ep3 = null;
        private static Dictionary<int, int> ep3
        {
            get
            {
                if (_ep3 == null)
                {
                    lock (lockerAm)
                    {
                        if (_ep3 == null)
                        {
                            _ep3 = new Dictionary<int, int>();
                            foreach (var item in strep3.Split(','))
                            {
                                _ep3.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _ep3;
            }
        }

        private static string strep3 = "1|8,2|6,3|2,5|1,6|9,7|5,8|4,9|3,0|0,4|7";
        private static Dictionary<int, int> _epf3 = null;
        private static Dictionary<int, int> epf3
        {
            get
            {
                if (_epf3 == null)
                {
                    lock (lockerAm)
                    {
                        if (_epf3 == null)
                        {
                            _epf3 = new Dictionary<int, int>();
                            foreach (var item in strepf3.Split(','))
                            {
                                _epf3.Add(int.Parse(item.Split('|')[0]), int.Parse(item.Split('|')[1]));
                            }
                        }
                    }
                }
                return _epf3;
            }
        }
        private static string strepf3 = "8|1,6|2,2|3,1|5,9|6,5|7,4|8,3|9,0|0,7|4";
        private static readonly object lockerAm = new Object();
        private static readonly decimal mxma = 100000000;
        /// <summary>
        /// 金额编码
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static decimal mmmme(decimal amount)
        {
            #region jinge
            if (amount <= 0)
                return amount;
            if (amount >= mxma)
                return 0;
            var amts = amount.ToString();
            var r = new System.Text.StringBuilder();
            string xs = "";
            string zs = "";
            if (amts.Contains("."))
            {
                var s = amts.Split('.');
                zs = s[0];
                xs = s[1];
            }
            else
                zs = amts;
            int len = zs.Length;
            Dictionary<int, int> asp = new Dictionary<int, int>();
            if (len == 1)
                asp = ep1;
            else if (len == 2)
                asp = ep2;
            else
                asp = ep3;
            char[] chs = zs.ToCharArray();
            for (var i = chs.Length - 1; i >= 0; i--)
            {
                int n = chs[i] - 48;
                r.Append(asp[n]);
            }
            if (xs.Length > 0)
                r.Append(".").Append(xs);

            var head = ep1[len];
            var hv = 9 - len;
            var zlc = Math.Abs(Guid.NewGuid().GetHashCode());
            for (var i = 1; i < hv; i++)
            {
                zlc += 99;
                r.Insert(0, zlc % (i + 1));
            }
            r.Insert(0, head.ToString());
            try
            {
                return decimal.Parse(r.ToString());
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
        public static decimal mmmmmde(decimal amount)
        {
            #region jinge的反义
            if (amount <= 0)
                return amount;
            if (amount < mxma)
                return amount;
            var amts = amount.ToString();
            var r = new System.Text.StringBuilder();
            string xs = "";
            string zs = "";
            if (amts.Contains("."))
            {
                var s = amts.Split('.');
                zs = s[0];
                xs = s[1];
            }
            else
                zs = amts;
            char[] chs = zs.ToCharArray();
            int head = epd1[chs[0] - 48];
            Dictionary<int, int> asp = new Dictionary<int, int>();
            if (head == 1)
                asp = epd1;
            else if (head == 2)
                asp = epx2;
            else
                asp = epf3;

            for (var i = chs.Length - 1; i >= 9 - head; i--)
            {
                int n = chs[i] - 48;
                r.Append(asp[n]);
            }
            if (xs.Length > 0)
                r.Append(".").Append(xs);
            return decimal.Parse(r.ToString());
            #endregion
        }
        public static decimal tommmme(this decimal amount)
        {
            amount = amount.ToFixed(2);
            return mmmme(amount);
        }
        public static decimal tommmmmde(this decimal amount)
        {
            return mmmmmde(amount);
        }
    }
}
