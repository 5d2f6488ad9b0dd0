/*
 * Handles string and DBNull members for Newtonsoft.Json: reading URL-decodes the text, and writing
 * replaces null and the two minimum-date strings with an empty string.
 */
using Newtonsoft.Json;
using System;
using System.Web;

namespace DALLALIN.RMS.Common.Json
{
    public class UrlDecodeStringConverter : JsonConverter
    {
        const string minDate = "1900-01-01";
        const string minDate1 = "0001-01-01";
        public override bool CanConvert(Type objectType)
        {
            // DBNull is matched by full name; its ToString is empty, so it writes as an empty
            // string.
            if (objectType == typeof(string) || objectType.FullName == "System.DBNull")
            {
                return true;
            }
            return false;
        }

        public override bool CanRead
        {
            get
            {
                return true;
            }
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteValue(string.Empty);
            }
            else
            {
                #region 兼容低版本日期最小值
                // Only exact text matches count: "1900-01-01" is blanked but "1900-01-01 00:00:00"
                // is written as is.
                if (value.ToString() == minDate)
                {
                    writer.WriteValue(string.Empty);
                }
                else if (value.ToString() == minDate1)
                {
                    writer.WriteValue(string.Empty);
                }
                #endregion
                else
                {
                    writer.WriteValue(value.ToString());
                }
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value != null)
            {
                // Decoding turns %XX escapes and + into characters: "a%20b+c" becomes "a b c".
                // Writing does not encode, so a written "x+y" reads back as "x y".
                return HttpUtility.UrlDecode(reader.Value.ToString());
            }
            return null;
        }
    }
}
