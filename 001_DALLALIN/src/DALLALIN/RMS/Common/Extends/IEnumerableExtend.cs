/*
 * Helpers for sequences. They test a byte list's suffix, check for null or empty, join items into
 * a string, and split a list into fixed-size blocks.
 */
using System.Collections.Generic;
using System.Linq;

namespace DALLALIN.RMS.Common.Extends
{
    public static class IEnumerableExtend
    {
        /// <summary>
        /// 判断List末尾是否包含后缀后缀是否枚举器
        /// </summary>
        /// <param name="list"></param>
        /// <param name="suffix"></param>
        /// <returns></returns>
        public static bool EndsWith(this List<byte> list, byte[] suffix) {
            // A null list or null suffix gives false. An empty suffix gives true, because zero
            // trailing elements equal an empty array.
            if (list == null || suffix == null) {
                return false;
            }

            if (list.Count < suffix.Length) {
                return false;
            }
            return list.TakeLast(suffix.Length).SequenceEqual(suffix);
        }

        /// <summary>
        /// 枚举是否为空或无元素
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> self)
        {
            // Count() walks the whole sequence when it is not a collection, so a lazy query is run
            // just to test emptiness.
            return self == null || self.Count() == 0;
        }

        /// <summary>
        /// 连接字符串数组
        /// </summary>
        /// <param name="target">目标枚举</param>
        /// <param name="connector">连接符</param>
        public static string JoinString<T>(this IEnumerable<T> target, string connector = "")
        {
            // Each item is turned to text by string.Join, and null items become empty strings.
            return string.Join(connector, target);
        }

        /// <summary>
        /// blockSize must be positive, because zero makes the modulo throw DivideByZeroException on
        /// the first item. For example, 25 items with size 10 give blocks of 10, 10 and 5.
        /// </summary>
        public static List<List<T>> GetBlockList<T>(this List<T> list, int blockSize = 10) {
            if (list.IsNullOrEmpty())
            {
                return new List<List<T>>();
            }
            List<List<T>> listObj = new List<List<T>>();

            List<T> childList = new List<T>();
            for (int i = 0; i < list.Count; i++)
            {
                childList.Add(list[i]);
                if ((i + 1) % (blockSize) == 0)
                {
                    listObj.Add(childList);
                    childList = new List<T>();
                }

                // When the count is an exact multiple of blockSize, childList is already empty
                // after the last flush, so no empty block is added; 20 items give exactly two
                // blocks.
                if (i == list.Count - 1 && !childList.IsNullOrEmpty())
                {
                    listObj.Add(childList);
                }
            }
            return listObj;
        }
    }
}
