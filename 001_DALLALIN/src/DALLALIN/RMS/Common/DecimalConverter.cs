/*
 * Json.NET converter for decimal and decimal? that maps missing values to zero, except that a null
 * read into decimal? stays null.
 */
using Newtonsoft.Json;
using System;

namespace DALLALIN.RMS.Common;

public class DecimalConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
        => objectType == typeof(decimal) || objectType == typeof(decimal?);

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        var value = reader.Value;
        if (value is null)
        {
            if (objectType == typeof(decimal?))
                return null;

            return decimal.Zero;
        }

        // Non-null values go through ToDecimal with zero as its fallback.
        return value.ToDecimal(decimal.Zero);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value is not null)
        {
            writer.WriteValue(value);
            return;
        }

        // A null is written as 0, so a null decimal? does not come back as null.
        writer.WriteValue(decimal.Zero);
    }
}
