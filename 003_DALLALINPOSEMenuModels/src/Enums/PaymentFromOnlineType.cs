namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 支付方式
    /// </summary>
    public enum PaymentFromOnlineType
    {
        /// <summary>
        /// 非线上支付
        /// </summary>
        Offine = 0,
        /// <summary>
        /// 线上支付自动同步到前台
        /// </summary>
        OnlineAuto = 1,
        /// <summary>
        /// 线上支付人工导入
        /// </summary>
        OnlineManual = 2,
    }
}
