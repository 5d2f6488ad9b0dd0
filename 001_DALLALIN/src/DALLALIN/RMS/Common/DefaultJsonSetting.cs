/*
 * Builds one shared Json.NET settings object on first use, with a fixed date format, default and
 * null values included, and a set of custom converters. GetDefaultSetting creates the shared
 * object once under a lock, and SetDefaultSetting can also fill settings the caller owns.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using DALLALIN.RMS.Common.Json;
using System.Linq;

namespace DALLALIN.RMS.Common;

/// <summary>
/// 反序列化默认配置
/// </summary>
public static class DefaultJsonSetting
{
    private static readonly object locker = new object();

    /// <summary>
    /// Once set, the same instance goes to every caller, so changing it later affects every later
    /// user.
    /// </summary>
    private static JsonSerializerSettings _setting = null;

    /// <summary>
    /// 获取使用默认设置
    /// </summary>
    /// <returns></returns>
    public static JsonSerializerSettings GetDefaultSetting()
    {
        if (_setting == null)
        {
            lock (locker)
            {
                if (_setting == null)
                {
                    // The settings are configured in a local and assigned only after
                    // SetDefaultSetting returns, so the field is never set to a half-filled
                    // instance.
                    var setting = new JsonSerializerSettings();
                    SetDefaultSetting(setting);
                    _setting = setting;
                }
            }
        }

        return _setting;
    }

    /// <summary>
    /// 设置默认设置
    /// </summary>
    /// <param name="setting"></param>
    public static void SetDefaultSetting(JsonSerializerSettings setting)
    {
        setting.ContractResolver = new DefaultContractResolver();
        setting.DateFormatString = "yyyy-MM-dd HH:mm:ss";
        setting.DateParseHandling = DateParseHandling.DateTime;

        // Each converter is added only if none of that exact runtime type is present, so a second
        // call adds no duplicates. Json.NET uses the first converter whose CanConvert matches, so
        // converters the caller added earlier take precedence.
        if (setting.Converters.FirstOrDefault(p => p.GetType() == typeof(DateTimeConverter)) == null)
            setting.Converters.Add(new DateTimeConverter(false));

        if (setting.Converters.FirstOrDefault(p => p.GetType() == typeof(LongTypeConverter)) == null)
            setting.Converters.Add(new LongTypeConverter());
        if (setting.Converters.FirstOrDefault(p => p.GetType() == typeof(IntTypeConverter)) == null)
            setting.Converters.Add(new IntTypeConverter());
        if (setting.Converters.FirstOrDefault(p => p.GetType() == typeof(DecimalConverter)) == null)
            setting.Converters.Add(new DecimalConverter());
        if (setting.Converters.FirstOrDefault(p => p.GetType() == typeof(StringConverter)) == null)
            setting.Converters.Add(new StringConverter());
        if (setting.Converters.FirstOrDefault(p => p.GetType() == typeof(DoubleConverter)) == null)
            setting.Converters.Add(new DoubleConverter());

        setting.DefaultValueHandling = DefaultValueHandling.Include;
        setting.NullValueHandling = NullValueHandling.Include;
    }
}
