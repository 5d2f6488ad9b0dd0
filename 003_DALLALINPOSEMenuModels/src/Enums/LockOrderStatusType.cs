using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 锁定
    /// </summary>
    public enum LockOrderStatusType
    {
        /// <summary>
        /// 点单
        /// </summary>
        [EnumDescription("点单")]
        Order = 1,
        /// <summary>
        /// 结账
        /// </summary>
        [EnumDescription("结账")]
        Pay = 2
    }
}
