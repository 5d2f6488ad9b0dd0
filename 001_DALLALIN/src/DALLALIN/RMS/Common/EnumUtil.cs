/*
 * Returns every value of an enum type T as a typed list, in Enum.GetValues order.
 */
using System;
using System.Collections.Generic;

namespace DALLALIN.RMS.Common
{
    public class EnumUtil
    {
        /// <summary>
        /// 获取指定枚举中所有值的列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<T> GetEnumList<T>() where T : struct
        {
            Type type = typeof(T);
            // The struct constraint still allows non-enum structs, so they are rejected here at
            // run time.
            if (!type.IsEnum)
            {
                throw new Exception("需传入枚举类型");
            }

            List<T> list = new List<T>();

            foreach (var item in Enum.GetValues(type))
            {
                list.Add((T)item);
            }
            return list;
        }

    }
}
