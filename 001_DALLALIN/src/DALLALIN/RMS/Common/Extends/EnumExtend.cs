/*
 * Turns enum values into display text. GetDescription reads DescriptionAttribute from the value's
 * field and caches each result under the type and value name, so later calls skip reflection.
 * GetRemark uses EnumDescriptionAttribute.GetDescription instead. GetAllValues lists the members
 * of an enum type.
 */
using DALLALIN.RMS.Common.Attributes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace DALLALIN.RMS.Common.Extends
{
    public static class EnumExtend
    {
        public static string GetRemark<T>(this T type)
            where T : struct
        {
            // A struct that is not an enum gives an empty string.
            if (type is Enum) return EnumDescriptionAttribute.GetDescription(type as Enum);
            return string.Empty;
        }

        /// <summary>
        /// 获取枚举描述描述
        /// </summary>
        /// <returns></returns>
        public static string GetDescription(this Enum self)
        {
            if (self == null)
                return string.Empty;
            
            return GetDescription(self.GetType(), self);
        }

        /// <summary>
        /// Shared by every thread for the life of the process, with keys such as
        /// "Namespace.Type.Member".
        /// </summary>
        static ConcurrentDictionary<string, string> enumDescriptions = new ConcurrentDictionary<string, string>();
        static object locker = new object();

        /// <summary>  
        /// 获取枚举项的描述信息(加入速度提升机制)
        /// </summary>  
        /// <returns>枚举的描述</returns>  
        public static string GetDescription(Type enumType, Enum enumValue)
        {
            var key = enumType.ToString() + "." + enumValue.ToString();

            if (enumDescriptions.TryGetValue(key, out var descriptionResponse)) {
                return descriptionResponse;
            }

            string description = null;
            // Combined flags or undefined values have names like "A, B" or "5" that match no
            // field, so they return empty and are never cached.
            var fd = enumType.GetField(enumValue.ToString());
            if (fd != null)
            {
                var descriptionAttribute = System.Attribute.GetCustomAttribute(fd, typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute;
                // A member without the attribute caches an empty string, so it is not looked up
                // again.
                description = descriptionAttribute?.Description ?? string.Empty;

                lock (locker)
                {
                    // Under the lock the first stored description is kept and later ones are
                    // ignored.
                    if (!enumDescriptions.ContainsKey(key))
                        enumDescriptions.TryAdd(key, description);
                }
            }
            
            return description ?? string.Empty;
        }

        /// <summary>
        /// 获取所有枚举值
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<T> GetAllValues<T>(this T t) where T : Enum
        {
            // The instance is ignored and only T matters. Values come in the order Enum.GetValues
            // returns them.
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
