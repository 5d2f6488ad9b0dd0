/*
 * Converts DateTime and MySqlDateTime values, nullable or not, to and from JSON strings. Writing
 * formats a date as "yyyy-MM-dd HH:mm:ss" with a 24-hour clock, so 2:05:09 PM ends in "14:05:09".
 * A MySqlDateTime that cannot be turned into a DateTime is written as "0001-01-01". Reading passes
 * the raw reader value to TryConvertUtil.ToDateTime with DateTime.MinValue as its second argument.
 * For nullable targets, reading returns null on a null or empty value.
 */
using MySqlConnector;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using System;

namespace DALLALIN.RMS.Common.Json
{
    /// <summary>
    /// RMS的日期类型的JSON转换器
    /// </summary>
    public class RMSDateTimeConverter : JsonConverter
    {
        /// <summary>
        /// 判定是否来对应的类型的JSON转换器。
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            if (objectType == typeof(DateTime)
                            || objectType == typeof(DateTime?)
                            || objectType == typeof(MySqlDateTime)
                            || objectType == typeof(MySqlDateTime?))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 将对象序列化为JSON
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value != null)
            {
                // A boxed DateTime? holds a plain DateTime, so the first test matches both the
                // nullable and non-nullable forms.
                if (value is DateTime || value is DateTime?)
                {
                    writer.WriteValue(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else if (value is MySqlDateTime || value is MySqlDateTime?)
                {
                    if (value == null)
                    {
                        writer.WriteValue("0001-01-01");
                        return;
                    }
                    // If GetDateTime throws for any reason, the catch writes "0001-01-01" instead
                    // of passing the exception to the serializer.
                    try
                    {
                        var dateTime = ((MySqlDateTime)value).GetDateTime();
                        writer.WriteValue(dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    catch
                    {
                        writer.WriteValue("0001-01-01");
                    }

                }
            }
            else
            {
                // A null value is written as the four-character string "null", not as a JSON null
                // token.
                writer.WriteValue("null");
            }
        }

        /// <summary>
        /// 读取JSON
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
                                        JsonSerializer serializer)
        {
            // The two non-nullable types never return null here. An empty or missing value still
            // goes through ToDateTime.
            if (objectType == typeof(DateTime))
            {
                return TryConvertUtil.ToDateTime(reader.Value, DateTime.MinValue);
            }
            else if (objectType == typeof(MySqlDateTime))
            {
                return new MySqlDateTime(TryConvertUtil.ToDateTime(reader.Value, DateTime.MinValue));
            }
            else
            {
                // Only the nullable types reach this branch, and only they can turn a null or ""
                // token into a null result.
                if (reader.Value == null || reader.Value.ToString() == "")
                {
                    return null;
                }
                else if (objectType == typeof(MySqlDateTime?))
                { return new MySqlDateTime(TryConvertUtil.ToDateTime(reader.Value, DateTime.MinValue)); }
                else
                { return TryConvertUtil.ToDateTime(reader.Value, DateTime.MinValue); }
            }
        }
    }
}
