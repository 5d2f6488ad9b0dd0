/*
 * String helpers: a null-safe blank check, a conversion to int with a default through
 * `TryConvertUtil`, and a display length that counts wide characters twice.
 */
namespace DALLALIN.RMS.Common;

public static class StringExtend
{
    public static bool IsNullOrWhiteSpace(this string self) => string.IsNullOrWhiteSpace(self);

    public static int ToInt(this object self, int defValue) => TryConvertUtil.ToInt(self, defValue);

    /// <summary>
    /// 字符串长度，中文算两个字符
    /// </summary>
    public static int CnLength(this string self)
    {
        if (self == null) return 0;
        // Any character above 0xFF counts 2, not only Chinese ones. For example, "a中" gives 1 + 2
        // = 3, and a surrogate pair counts 4.
        return self.Sum(c => c > 0xFF ? 2 : 1);
    }
}
