/*
 * Caches the public properties reflected from each type and returns them, optionally minus those
 * whose names appear in an ignore list, so building parameter sets repeatedly avoids new
 * reflection calls.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace App.Crypto
{
    static class PropertyCache
    {
        static ConcurrentDictionary<Type, PropertyInfo[]> cacheProperties = new ConcurrentDictionary<Type, PropertyInfo[]>();
        public static PropertyInfo[] GetFilteredProperties(Type type, params string[] ignoreProperties)
        {
            PropertyInfo[] properties;
            if (cacheProperties.ContainsKey(type))
            {
                properties = cacheProperties[type];
            }
            else
            {
                properties = type.GetProperties();
                cacheProperties[type] = properties;
            }


            if (ignoreProperties == null || ignoreProperties.Length == 0)
            {
                // With no ignore names, the cached array itself is returned, so callers must not
                // modify it.
                return properties;
            }
            var ignorePropertiesList = ignoreProperties.ToList();

            // Name matching is exact and case-sensitive: ignoring "sign" on a type with
            // merchant_code and sign returns only merchant_code.
            return properties.Where(p => !ignorePropertiesList.Exists(t => t == p.Name)).ToArray();
        }

    }
}
