/*
 * Collection helpers: an emptiness check that accepts null, joining elements into a string, and
 * splitting a list into chunks of a fixed size. GetBlockList uses IsNullOrEmpty both for its input
 * and for the last partial chunk.
 */
using System.Collections.Generic;
using System.Linq;

namespace DALLALIN.RMS.Common;

public static class IEnumerableExtend
{
    /// <summary>
    /// 值为null或者不包含任何元素，都会返回true
    /// 与C# Enumerable.Any()类似；在Any为null会报错
    /// </summary>
    public static bool IsNullOrEmpty<T>(this IEnumerable<T> self) => self == null || self.Count() == 0;

    /// <summary>
    /// 根据指定的分隔线拼接列表
    /// </summary>
    /// <param name="connector">分隔线，默认""</param>
    /// <returns>拼接好的列表</returns>
    public static string JoinString<T>(this IEnumerable<T> target, string connector = "")
    {
        return string.Join(connector, target);
    }

    /// <summary>
    /// blockSize must be positive; zero makes the modulo throw DivideByZeroException. Example: 23
    /// items with size 10 give blocks of 10, 10 and 3.
    /// </summary>
    public static List<List<T>> GetBlockList<T>(this List<T> list, int blockSize = 10)
    {
        if (list.IsNullOrEmpty())
        {
            return new List<List<T>>();
        }

        var res = new List<List<T>>();
        var block = new List<T>();
        for (int i = 0; i < list.Count; i++)
        {
            block.Add(list[i]);
            if ((i + 1) % blockSize == 0)
            {
                res.Add(block);
                block = new List<T>();
            }

            // With exactly 20 items, the block has just been replaced by an empty one at i = 19,
            // so this check adds no empty trailing block.
            if (i == list.Count - 1 && !block.IsNullOrEmpty())
            {
                res.Add(block);
            }
        }

        return res;
    }
}
