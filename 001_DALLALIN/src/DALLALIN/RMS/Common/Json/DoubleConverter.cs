using System;
using Newtonsoft.Json;

namespace DALLALIN.RMS.Common.Json
{
    public class DoubleConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            if (objectType == typeof(double) || objectType == typeof(double?))
            {
                return true;
            }
            return false;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value);
        }

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            // A JSON null leaves reader.Value null: double? then gets null and plain double gets
            // 0.
            if (reader.Value != null)
            {
                if (objectType == typeof(double) || objectType == typeof(double?))
                {
                    return TryConvertUtil.ToDouble(reader.Value, 0);
                }
                return 0d;
            }
            if (objectType == typeof(double?))
            {
                return null;
            }
            return 0d;
        }
    }
}
