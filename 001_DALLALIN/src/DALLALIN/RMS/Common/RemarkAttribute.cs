/*
 * An attribute on enum fields that holds a remark text, which `GetRemark` looks up by reflection.
 */
using System.Reflection;

namespace DALLALIN.RMS.Common;

/// <summary>
/// 枚举备注特性
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class RemarkAttribute : Attribute
{
    public string Remark { get; }

    public RemarkAttribute(string remark)
    {
        Remark = remark;
    }

    /// <summary>
    /// 获取枚举值的 [Remark] 备注，没有时返回空字符串
    /// </summary>
    public static string GetRemark(Enum value)
    {
        // A null enum gives an empty string rather than throwing.
        if (value == null) return string.Empty;
        // `ToString` yields the member name. A value with no single named member, such as an
        // undefined number or combined flags, finds no field, so the result is empty.
        var field = value.GetType().GetField(value.ToString());
        return field?.GetCustomAttribute<RemarkAttribute>()?.Remark ?? string.Empty;
    }
}
