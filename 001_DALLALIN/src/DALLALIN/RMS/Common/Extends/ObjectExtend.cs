/*
 * Conversion extensions that forward to TryConvertUtil. ToDateTime, ToInt and ToLong pass explicit
 * fallback values, while ToBigInt, ToStr and ToDecimal rely on whatever TryConvertUtil does
 * itself. ReturnOrThrow returns its input or throws a MessageException built from a message.
 */
using DALLALIN.RMS.Common.Exceptions;
using System;

namespace DALLALIN.RMS.Common.Extends
{
    public static class ObjectExtend
    {
        public static long ToBigInt(this object self)
        {
            return TryConvertUtil.ToBigInt(self);
        }

        public static string ToStr(this object self)
        {
            return TryConvertUtil.ToString(self);
        }

        public static decimal ToDecimal(this object self)
        {
            return TryConvertUtil.ToDecimal(self);
        }

        public static DateTime ToDateTime(this object self)
        {
            return TryConvertUtil.ToDateTime(self, new DateTime(1900, 1, 1));
        }

        public static int ToInt(this object self)
        {
            return TryConvertUtil.ToInt(self, 0);
        }

        public static long ToLong(this object self)
        {
            return TryConvertUtil.ToLong(self, 0L);
        }

        /// <summary>
        /// 当数据为空时抛出异常
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="forceError"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static T ReturnOrThrow<T>(this T t, bool forceError, string msg = "") where T : class
        {
            // A missing or empty message is replaced by a fixed default text.
            msg = msg.IsNullOrEmpty() ? "数据不存在" : msg;
            // When forceError is false, a null value is returned unchanged instead of throwing.
            if (forceError && t == null)
            {
                throw MessageException.GetException(msg);
            }
            return t;
        }
    }
}
