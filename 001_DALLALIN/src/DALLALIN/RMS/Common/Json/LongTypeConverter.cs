/*
 * Converts long, ulong and their nullable forms for Newtonsoft.Json: reading goes through
 * TryConvertUtil with fallback 0, and writing emits large numbers as JSON strings.
 */
using Newtonsoft.Json;
using System;

namespace DALLALIN.RMS.Common.Json
{
    public class LongTypeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            if (objectType == typeof(long) || objectType == typeof(ulong) || objectType == typeof(long?) || objectType == typeof(ulong?))
            {
                return true;
            }
            return false;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value != null)
            {
                // Values above 10000000000000 are written as strings: 12345678901234 becomes
                // "12345678901234", while 123 stays the number 123.
                if (TryConvertUtil.ToLong(value, 0) > 10000000000000)
                {
                    writer.WriteValue(value.ToString());
                }
                else
                {
                    writer.WriteValue(value);
                }
            }
            else
            {
                // A null value is written as 0, not as JSON null.
                writer.WriteValue(0);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value != null)
            {
                // Signed targets use ToLong and unsigned ones ToUInt64, each with fallback 0.
                if (objectType == typeof(long) || objectType == typeof(long?))
                {
                    return TryConvertUtil.ToLong(reader.Value, 0);
                }
                if (objectType == typeof(ulong) || objectType == typeof(ulong?))
                {
                    return TryConvertUtil.ToUInt64(reader.Value, 0);
                }
                return 0L;
            }
            // A JSON null gives null for the nullable types and 0L otherwise.
            if (objectType == typeof(long?) || objectType == typeof(ulong?))
            {
                return null;
            }
            return 0L;
        }
    }
}
