/*
 * Wraps a status code and an untyped payload, with a generic subclass that reads the payload back
 * as T.
 */
using Newtonsoft.Json;
using DALLALIN.RMS.Common;
using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class PosPadActionResult
    {
        /// <summary>
        /// 执行状态
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 结果数据
        /// </summary>
        public object data { get; set; }
    }
    public class PosPadActionResult<T>: PosPadActionResult
    {
        /// <summary>
        /// 获取数据对象
        /// </summary>
        /// <returns></returns>
        public T GetData()
        {
            // A null payload gives default(T).
            if (data == null) return default(T);

            if (typeof(T) == typeof(string))
            {
                // For string, T is given the ToStr() text itself.
                return (T)Convert.ChangeType(data.ToStr(), typeof(T));
            }
            // For any other T, the ToStr() text must be JSON that deserializes to T.
            return JsonConvert.DeserializeObject<T>(data.ToStr());
        }


    }
}
