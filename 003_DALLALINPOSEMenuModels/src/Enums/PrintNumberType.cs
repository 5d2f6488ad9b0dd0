using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 厨打打印数量设置
    /// </summary>
    public enum PrintNumberType
    {
        /// <summary>
        /// 每一次下单都打印
        /// </summary>
        [EnumDescription("每一次下单都打印")]
        EveryTime = 1,
        /// <summary>
        /// 第一次下单时打印
        /// </summary>
        [EnumDescription("第一次下单时打印")]
        FirstTime,
        /// <summary>
        /// 多次下单的商品累加打印
        /// </summary>
        [EnumDescription("多次下单的商品累加打印")]
        Accumulate
    }
}
