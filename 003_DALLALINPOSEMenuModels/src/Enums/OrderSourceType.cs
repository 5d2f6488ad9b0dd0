using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 订单来源类型
    /// </summary>
    public enum OrderSourceType
    {
        /// <summary>
        /// 到店
        /// </summary>
        [EnumDescription("到店")]
        None = 0,
        /// <summary>
        /// 预订
        /// </summary>
        [EnumDescription("预订")]
        WebSite = 2,
        /// <summary>
        /// 美团外卖
        /// </summary>
        [EnumDescription("美团外卖")]
        MTTakeout = 4,
        /// <summary>
        /// 饿了么外卖
        /// </summary>
        [EnumDescription("饿了么外卖")]
        ELETakeout = 5,
        /// <summary>
        /// 扫码点单
        /// </summary>
        [EnumDescription("扫码点单")]
        ScanOrderDish = 6,
        /// <summary>
        /// 微外卖
        /// </summary>
        [EnumDescription("微外卖")]
        WxTakeout = 7,
        /// <summary>
        /// 抖音外卖
        /// </summary>
        [EnumDescription("抖音外卖")]
        DyTakeout = 9
    }
}
