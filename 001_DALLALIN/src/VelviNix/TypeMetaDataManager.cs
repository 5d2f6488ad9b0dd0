/*
 * Caches the public properties reflected from each type, so later calls skip Type.GetProperties,
 * then drops any names the caller asks to ignore. The cache is a static ConcurrentDictionary
 * shared by all callers and always holds the full, unfiltered array.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace VelviNix
{
    /// <summary>
    /// 类型元数据管理器
    /// </summary>
    internal static class TypeMetaDataManager
    {
        /// <summary>
        /// 获取指定类型的公共属性集合
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="ignoreProperties">忽略的属性名</param>
        /// <returns>属性集合</returns>
        public static PropertyInfo[] GetPublicProperties(Type type, params string[] ignoreProperties)
        {
            PropertyInfo[] properties;
            // Check and write are separate steps, so two threads may both reflect the same type;
            // the later write replaces an array with the same contents.
            if (cacheProperties.ContainsKey(type))
            {
                properties = cacheProperties[type];
            }
            else
            {
                properties = type.GetProperties();
                cacheProperties[type] = properties;
            }
            // With no ignore names, the cached array itself is returned, so callers must not
            // modify it.
            PropertyInfo[] result = properties;
            if (ignoreProperties != null && ignoreProperties.Length > 0)
            {
                List<string> ignorePropertiesList = ignoreProperties.ToList<string>();
                // The filtered array is built anew on each call and never cached. Matching is
                // exact and case-sensitive, e.g. ignoring "name" keeps a property called Name.
                result = (from o in properties
                          where !ignorePropertiesList.Exists((string p) => p == o.Name)
                          select o).ToArray<PropertyInfo>();
            }
            return result;
        }

        /// <summary>
        /// 类型属性集合缓存
        /// </summary>
        private static ConcurrentDictionary<Type, PropertyInfo[]> cacheProperties = new ConcurrentDictionary<Type, PropertyInfo[]>();
     
     
    }
}
