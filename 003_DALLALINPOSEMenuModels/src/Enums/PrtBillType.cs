using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 打印小票类型
    /// </summary>
    public enum PrtBillType
    {
        /// <summary>
        /// 结账小票
        /// </summary>
        [EnumDescription("收银小票")]
        CashBill = 100,
        /// <summary>
        /// 外卖单
        /// </summary>
        [EnumDescription("外卖单")]
        SendBill = 150,
        /// <summary>
        /// 预结小票
        /// </summary>
        [EnumDescription("预结小票")]
        ReadyPayBill = 200,
        /// <summary>
        /// 总单
        /// </summary>
        [EnumDescription("总单")]
        TotalBill = 400,
        /// <summary>
        /// 分单
        /// </summary>
        [EnumDescription("分单")]
        SigleBill = 500,
        /// <summary>
        /// 标签单
        /// </summary>
        [EnumDescription("标签小票")]
        TagBill = 550,

        //厨打信息单
        /// <summary>
        /// 换台打印
        /// </summary>
        [EnumDescription("换台单")]
        SwapTableBill = 900,

        /// <summary>
        /// 整单起菜
        /// </summary>
        [EnumDescription("整单起菜单")]
        CallUpAllBill = 920,

        /// <summary>
        /// 转台
        /// </summary>
        [EnumDescription("转菜单")]
        ChangeDishTableBill = 930,

        /// <summary>
        /// 台单
        /// </summary>
        [EnumDescription("台单")]
        TableBill = 999,

        /// <summary>
        /// 预订单
        /// </summary>
        [EnumDescription("预订单")]
        BookOrderBill = 1100,
        /// <summary>
        /// 交班小票
        /// </summary>
        [EnumDescription("交班单")]
        SettlementShiftBill = 1200,
        /// <summary>
        /// 日汇总小票
        /// </summary>
        [EnumDescription("日汇总单")]
        DailySummaryBill = 1210,

        /// <summary>
        /// 发卡小票
        /// </summary>
        [EnumDescription("发卡小票")]
        CardSendBill = 1220,
        /// <summary>
        /// 充值小票
        /// </summary>
        [EnumDescription("充值小票")]
        CardRechargeBill = 1221,
        /// <summary>
        /// 余额调整小票
        /// </summary>
        [EnumDescription("余额调整小票")]
        CardAdjustBalanceBill = 1222,
        /// <summary>
        /// 积分调整小票
        /// </summary>
        [EnumDescription("积分调整小票")]
        CardAdjustScoreBill = 1223,


        /// <summary>
        /// 兑换券兑换小票
        /// </summary>
        [EnumDescription("兑换票券小票")]
        DishExchangeBill = 1224,
        /// <summary>
        /// 兑换充值小票
        /// </summary>
        [EnumDescription("兑换充值小票")]
        AmountExchangeBill = 1225,
        /// <summary>
        /// 补卡小票
        /// </summary>
        [EnumDescription("补卡小票")]
        CardRepairBill = 1226,
        /// <summary>
        /// 换卡小票
        /// </summary>
        [EnumDescription("换卡小票")]
        CardChangeBill = 1227,


        /// <summary>
        /// 退卡小票
        /// </summary>
        [EnumDescription("退卡小票")]
        CardReturnBill = 1228,

        /// <summary>
        /// 挂账还款小票
        /// </summary>
        [EnumDescription("挂账还款小票")]
        CreditPayBill = 1229,

        /// <summary>
        /// 划单单
        /// </summary>
        [EnumDescription("划单单")]
        CrossDishBill = 1300,
        /// <summary>
        /// 存酒单（CardWineSaveStore）
        /// </summary>
        [EnumDescription("存酒单")]
        WineSaveStoreBill = 1301,
        /// <summary>
        /// 取酒单（CardWineFetchStore）
        /// </summary>
        [EnumDescription("取酒单")]
        WineFetchStoreBill = 1302,
        /// <summary>
        /// 押金单
        /// </summary>
        [EnumDescription("押金单")]
        DepositBill = 1303,
        /// <summary>
        /// 挂单/预打单
        /// </summary>
        [EnumDescription("挂单/预打单")]
        HuangOrderBill = 1304,
        /// <summary>
        /// 电子发票单
        /// </summary>
        [EnumDescription("电子发票单")]
        InvoiceBill = 1306
    }
}
