/*
 * Attribute that attaches a description text to enum fields, with a reflection lookup that reads
 * it back by the value's field name.
 */
using System.Reflection;

namespace DALLALIN.RMS.Common;

/// <summary>
/// 枚举描述特性
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class EnumDescriptionAttribute : Attribute
{
    public string Description { get; }

    public EnumDescriptionAttribute(string description)
    {
        Description = description;
    }

    /// <summary>
    /// 获取枚举值的 [EnumDescription] 描述，没有时返回空字符串
    /// </summary>
    public static string GetDescription(Enum value)
    {
        if (value == null) return string.Empty;
        // A combined flags value, or an undefined one, names no field, so GetField returns null
        // and the result is an empty string.
        var field = value.GetType().GetField(value.ToString());
        return field?.GetCustomAttribute<EnumDescriptionAttribute>()?.Description ?? string.Empty;
    }
}
