/*
 * Lets Newtonsoft.Json read int and int? members through TryConvertUtil.ToInt with 0 as fallback,
 * and writes them unchanged.
 */
using Newtonsoft.Json;
using System;

namespace DALLALIN.RMS.Common.Json
{
    public class IntTypeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            if (objectType == typeof(int) || objectType == typeof(int?))
            {
                return true;
            }
            return false;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null leaves reader.Value null: int? then gets null and plain int gets 0.
            if (reader.Value != null)
            {
                if (objectType == typeof(int) || objectType == typeof(int?))
                {
                    // Integer tokens arrive as a boxed long and strings as text; both go to
                    // TryConvertUtil.ToInt with fallback 0.
                    return TryConvertUtil.ToInt(reader.Value, 0);
                }
                return 0;
            }
            if (objectType == typeof(int?))
            {
                return null;
            }
            return 0;
        }
    }
}
