/*
 * Reads the value of any JSON token as its string form, such as a number's text, or null when the
 * token has no value. Writing is left to the base converter.
 */
using Newtonsoft.Json;

namespace DALLALIN.RMS.Common.Json
{
    /// <summary>
    /// 字符串转换：写出与 UrlDecodeStringConverter 相同，读入原样取字符串（数字等也转成字符串）
    /// </summary>
    public class StringConverter : UrlDecodeStringConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return reader.Value?.ToString();
        }
    }
}
