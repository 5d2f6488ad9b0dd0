/*
 * Escapes text with MySqlHelper.EscapeString for use inside SQL literals; input for which
 * IsNullOrEmpty is true comes back as given.
 */
using MySqlConnector;
using DALLALIN.RMS.Common;
using DCommon = DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Business;

/// <summary>
/// 扩展方法
/// </summary>
public static class Extends
{
    /// <summary>
    /// 转义SQL语句中的引号和反斜杠
    /// </summary>
    public static string ToEscapeString(this string self)
    {
        if (!self.IsNullOrEmpty())
        {
            self = MySqlHelper.EscapeString(self);
        }
        return self;
    }
}
