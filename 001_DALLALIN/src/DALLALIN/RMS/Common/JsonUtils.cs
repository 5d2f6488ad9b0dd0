/*
 * Builds new camelCase Json.NET settings on every call and serializes or deserializes with them.
 * These settings omit null values and include none of the custom converters that
 * DefaultJsonSetting registers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using DALLALIN.RMS.Common.Json;
using System;

namespace DALLALIN.RMS.Common;

public class JsonUtils
{
    public static JsonSerializerSettings NewJsonSerializerSettings()
    {
        // Each call gets its own settings object, so a change made to one never reaches another
        // call.
        return new JsonSerializerSettings()
        {
            //序列化驼峰
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
            DateFormatString = "yyyy-MM-dd HH:mm:ss",
            NullValueHandling = NullValueHandling.Ignore,
        };
    }

    public static string Serialize(object value)
    {
        var setting = NewJsonSerializerSettings();
        return JsonConvert.SerializeObject(value, setting);
    }

    public static T Deserialize<T>(string json)
    {
        var setting = NewJsonSerializerSettings();
        return JsonConvert.DeserializeObject<T>(json, setting);
    }

    public static object Deserialize(string json, Type type)
    {
        var setting = NewJsonSerializerSettings();
        return JsonConvert.DeserializeObject(json, type, setting);
    }
}
