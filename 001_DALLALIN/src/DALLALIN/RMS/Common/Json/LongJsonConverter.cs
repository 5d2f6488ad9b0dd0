using MySqlConnector;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using System;

namespace DALLALIN.RMS.Common.Json
{
    /// <summary>
    /// Writes 64-bit integers as JSON strings when they fall outside the int range, e.g. 5 is
    /// written as 5 and 5000000000 as "5000000000". CanRead is false, so this converter is
    /// for writing only and reading takes the serializer's own path.
    /// </summary>
    public class LongJsonConverter : JsonConverter
    {
        /// <summary>
        /// 判定是否来对应的类型的JSON转换器。
        /// </summary>
        public override bool CanConvert(Type objectType)
        {

            return objectType == typeof(long)
                || objectType == typeof(long?)
                || objectType == typeof(ulong)
                || objectType == typeof(ulong?);
        }

        public override bool CanRead => false;

        /// <summary>
        /// 读取JSON
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
                                        JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 将对象序列化为JSON
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Null becomes "" before the conversion calls below.
            if (value == null) { value = ""; }
            var intValue = TryConvertUtil.ToInt(value);
            var longValue = TryConvertUtil.ToBigInt(value);
            if (intValue == longValue)//如果是32位的数字
            {
                writer.WriteValue(value);
            }
            else
            {
                writer.WriteValue(value is ulong ? value.ToString() : longValue.ToString());
            }
        }
    }
}
