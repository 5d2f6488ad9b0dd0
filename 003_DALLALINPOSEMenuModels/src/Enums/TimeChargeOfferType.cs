using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 阶梯收费类型
    /// </summary>
    public enum TimeChargeOfferType
    {
        /// <summary>
        /// 一周不变更同一种方案
        /// </summary>
        [EnumDescription("固定")]
        Fixed = 1,
        /// <summary>
        /// 一周每周天可以单独设置方案
        /// </summary>
        [EnumDescription("每周天单独设置")]
        WeekDay = 2,
        /// <summary>
        /// 选择固定的收费方案
        /// </summary>
        [EnumDescription("自选固定方案")]
        SelectFixed
    }
}
