namespace DALLALIN.RMS.Common;

/// <summary>
/// 系统当前时间
/// </summary>
public static class RMSDateTime
{
    public static DateTime Now => DateTime.Now;
}
