using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 原因类型
    /// </summary>
    public enum ReasonType
    {
        /// <summary>
        /// 退货原因
        /// </summary>
        [EnumDescription("退货原因")]
        ReturnDish = 1,
        /// <summary>
        /// 赠送原因
        /// </summary>
        [EnumDescription("赠送原因")]
        Present,
        /// <summary>
        /// 折扣原因
        /// </summary>
        [EnumDescription("折扣原因")]
        Discount,
        /// <summary>
        /// 预订取消原因
        /// </summary>
        [EnumDescription("预订取消原因")]
        BookCancel,
        /// <summary>
        /// 反结账类型
        /// </summary>
        [EnumDescription("反结账原因")]
        AntiPayment,
        /// <summary>
        /// 改价原因
        /// </summary>
        [EnumDescription("改价原因")]
        ChangePrice,
        /// <summary>
        /// 反日结类型
        /// </summary>
        [EnumDescription("反日结原因")]
        AntiDaySettlement,
        /// <summary>
        /// 修改卡状态原因
        /// </summary>
        [EnumDescription("修改卡状态原因")]
        ChangeCardStatus = 9,
        /// <summary>
        /// 退卡原因
        /// </summary>
        [EnumDescription("退卡原因")]
        ReturnCard,
        /// <summary>
        /// 余额调整
        /// </summary>
        [EnumDescription("余额调整")]
        CardAdjustBalance = 8

    }
}
