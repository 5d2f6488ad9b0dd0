using System;
using System.Collections.Generic;
using System.Linq;

namespace DALLALIN.RMS.Common;

public static class Extensions
{
    /// <summary>
    /// 获取下一个枚举
    /// </summary>
    public static T Next<T>(this T src) where T : struct
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException(String.Format("参数不为枚举类型: {0}", typeof(T).FullName));
        }

        // Wrap-around follows the order of the underlying values, so the last value steps back to
        // the first. Members sharing one underlying value are equal, so LastIndexOf steps past
        // all of them.
        T[] values = (T[])Enum.GetValues(src.GetType());
        int nextIndex = Array.LastIndexOf<T>(values, src) + 1;
        return (values.Length == nextIndex) ? values[0] : values[nextIndex];
    }

    /// <summary>
    /// This only works with a comparer, since every item hashes to 0. Each item is then checked
    /// against all kept items, so the cost is O(n²).
    /// </summary>
    public static IEnumerable<T> Distinct<T>(this IEnumerable<T> source, Func<T, T, bool> comparer)
        where T : class
        => source.Distinct(new DynamicEqualityComparer<T>(comparer));

    private sealed class DynamicEqualityComparer<T> : IEqualityComparer<T>
        where T : class
    {
        private readonly Func<T, T, bool> _func;

        public DynamicEqualityComparer(Func<T, T, bool> func)
        {
            _func = func;
        }

        public bool Equals(T x, T y) => _func.Invoke(x, y);

        public int GetHashCode(T obj) => 0;
    }
}
