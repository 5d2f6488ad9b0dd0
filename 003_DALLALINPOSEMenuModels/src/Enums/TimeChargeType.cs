using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 计时收费类型
    /// </summary>
    public enum TimeChargeType
    {
        /// <summary>
        /// 每个时段有不同的价格
        /// </summary>
        [EnumDescription("时段收费")]
        TimeRange = 1,
        /// <summary>
        /// 跨越时段的收费方式
        /// </summary>
        [EnumDescription("阶梯收费")]
        Bench,
        /// <summary>
        /// 包段收费
        /// </summary>
        [EnumDescription("包段收费")]
        Package
    }
}
