/*
 * Sets up one shared Newtonsoft.Json settings object and can make it JsonConvert's default.
 * GetDefaultSetting creates it lazily under a lock and fills it through SetDefaultSetting, which
 * can also be applied to any other settings object. InitJsonConvertSetting points
 * JsonConvert.DefaultSettings at that shared instance.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using DALLALIN.RMS.Common.Log;
using System;
using System.Linq;

namespace DALLALIN.RMS.Common.Json
{
    public static class DefaultJsonSetting
    {
        private static readonly object locker = new object();
        private static JsonSerializerSettings _setting = null;

        /// <summary>
        /// 获取 JSON序列化设置
        /// </summary>
        public static JsonSerializerSettings GetDefaultSetting()
        {
            if (_setting == null)
            {
                // Only the first callers take the lock. The second null check stops a thread that
                // waited on the lock from building the settings again.
                lock (locker)
                {
                    if (_setting == null)
                    {
                        // The object is filled before it is published to _setting, so other
                        // threads never see it half configured.
                        var setting = new JsonSerializerSettings();
                        SetDefaultSetting(setting);
                        _setting = setting;
                    }
                }
            }
            return _setting;
        }

        /// <summary>
        /// 设置默认的JSON序列化设置
        /// </summary>
        public static void SetDefaultSetting(JsonSerializerSettings setting)
        {
            setting.DateFormatHandling = DateFormatHandling.MicrosoftDateFormat;
            setting.DateFormatString = "yyyy-MM-dd HH:mm:ss";
            setting.DateParseHandling = DateParseHandling.DateTime;
            if (setting.Converters != null)
            {
                // The converter is added only if one of that exact type is not already present, so
                // calling this twice on the same settings adds no second copy.
                if (setting.Converters.FirstOrDefault(a => a != null && a.GetType() == typeof(RMSDateTimeConverter)) == null)
                {
                    setting.Converters.Add(new RMSDateTimeConverter());
                }
            }
            setting.NullValueHandling = NullValueHandling.Ignore;
        }

        /// <summary>
        /// 初始化Newtonsoft.Json.JsonConvert的默认JSON序列化设置
        /// </summary>
        public static void InitJsonConvertSetting()
        {
            //初始化默认的json 日期格式 
            try
            {
                // The lambda returns the same shared instance on every call, so any change made to
                // it affects every later JsonConvert call that uses the defaults.
                JsonConvert.DefaultSettings = () => DALLALIN.RMS.Common.Json.DefaultJsonSetting.GetDefaultSetting();
            }
            catch (Exception ex)
            {
                LogUtil.Error("初始化错误",ex);
            }
        }
    }
}
