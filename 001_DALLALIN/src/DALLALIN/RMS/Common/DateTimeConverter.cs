/*
 * Json.NET converter for DateTime and DateTime? that writes either a millisecond number or a
 * formatted string, chosen once per instance by the constructor flag. It reads back numbers, date
 * strings or empty values into a DateTime.
 */
using Newtonsoft.Json;
using System;

namespace DALLALIN.RMS.Common;

public class DateTimeConverter : JsonConverter
{
    /// <summary>
    /// DefaultJsonSetting registers this converter with false, so that configuration writes dates
    /// as strings.
    /// </summary>
    private bool _writelongTime;

    public DateTimeConverter(bool writelongTime)
    {
        _writelongTime = writelongTime;
    }

    public override bool CanConvert(Type objectType)
    {
        if (objectType == typeof(DateTime) || objectType == typeof(DateTime?))
        {
            return true;
        }

        return false;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value != null)
        {
            if (value is DateTime || value is DateTime?)
            {
                var dt = (DateTime)value;
                // With the flag set, any year up to 1900 is written as 0 rather than a timestamp.
                // ReadJson turns 0 back into DateTime.MinValue, so such dates do not come back as
                // the value that was written.
                if (_writelongTime)
                {
                    if (dt.Year <= 1900)
                        writer.WriteValue(0);
                    else
                        writer.WriteValue(DateTimeUtil.GetTimeStampMilliSecond(dt));
                }
                else
                    writer.WriteValue(dt.ToDateTimeString());

                return;
            }
        }
        else
        {
            // Writes the JSON string "null", in quotes, rather than a JSON null token.
            writer.WriteValue("null");
        }
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // A number is a millisecond timestamp as WriteJson writes it with the long-time option;
        // 0 stands for the dates in or before 1900.
        if (reader.Value is long ms)
        {
            // Example: 86400000 gives midnight one day after the 1970 start, with Kind
            // Unspecified.
            return ms == 0 ? DateTime.MinValue : new DateTime(1970, 1, 1).AddMilliseconds(ms);
        }

        if (objectType == typeof(DateTime))
        {
            // Null or empty input yields MinValue rather than an exception.
            if (reader.Value == null || reader.Value.ToString() == "")
            {
                return DateTime.MinValue;
            }

            if (DateTime.TryParse(reader.Value.ToString(), out var dt))
            {
                return dt;
            }

            // A value ending in 24:00:00 becomes 23:59:59 of the same day, one second short of the
            // next day's midnight.
            if (reader.Value.ToString().EndsWith("24:00:00") && DateTime.TryParse(reader.Value.ToString().Replace("24:00:00", "23:59:59"), out var res))
            {
                return res;
            }

            return DateTime.MinValue;
        }
        else
        {
            // The nullable path also returns MinValue for null or empty input, never null, and has
            // no 24:00:00 retry.
            if (reader.Value == null || reader.Value.ToString() == "")
            {
                return DateTime.MinValue;
            }

            if (DateTime.TryParse(reader.Value.ToString(), out var dt))
            {
                return dt;
            }

            return DateTime.MinValue;
        }
    }
}
