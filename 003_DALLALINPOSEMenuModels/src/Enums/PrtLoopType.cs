namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 打印循环类型
    /// </summary>
    public enum PrtLoopType
    {
        /// <summary>
        /// 无特殊循环
        /// </summary>
        None = 0,
        ///// <summary>
        ///// 明细单/点单循环
        ///// </summary>
        OrderDishLoop = 1,
        ///// <summary>
        ///// 付款方式循环
        ///// </summary>
        PayPatternLoop = 2,
        ///// <summary>
        ///// 送餐单循环
        ///// </summary>
        SendTicketLoop = 3,
        ///// <summary>
        ///// 日汇总->统计类别循环
        ///// </summary>
        CashSummaryLoop = 20,
        ///// <summary>
        ///// 日汇总->部门汇总
        ///// </summary>
        DepartmentSummaryLoop = 21,
        ///// <summary>
        ///// 日汇总  商品大类循环
        ///// </summary>
        DishTypeLoop = 22,
        ///// <summary>
        ///// 日汇总  商品大类退货循环
        ///// </summary>
        DishReturnLoop = 23,
        ///// <summary>
        ///// 日汇总  商品大类赠送循环
        ///// </summary>
        DishPresentLoop = 24,
        ///// <summary>
        ///// 交班单 交班方式循环
        ///// </summary>
        CashShiftAmountLoop = 25,
        ///// <summary>
        ///// 交班单 账户消费标签循环
        ///// </summary>
        CashConsumptionAmountLoop = 26,
        ///// <summary>
        ///// 交班单 账户充值标签循环
        ///// </summary>
        CashRechargeAmountLoop = 27,
        ///// <summary>
        ///// 交班单 账户赊销循环
        ///// </summary>
        CashCreditAmountLoop = 28,
        ///// <summary>
        ///// 交班单 账户预订循环
        ///// </summary>
        CashBookAmountLoop = 29,
        ///// <summary>
        ///// 退货单 退货支付循环
        ///// </summary>
        PreparePaymentLoop = 30,
        ///// <summary>
        ///// 退货单 直销商品分析
        ///// </summary>
        DirectDishSaleLoop = 31,
        ///// <summary>
        ///// 日汇总  商品小类循环
        ///// </summary>
        DishSmallTypeLoop = 32,
        /// <summary>
        /// 日汇总-储值卡类型循环
        /// </summary>
        CardTypeChargeLoop = 35,
        /// <summary>
        /// 日汇总-存酒信息 循环
        /// </summary>
        WineStoreSaveDetailLoop = 33,
        /// <summary>
        /// 日汇总-取酒信息 循环
        /// </summary>
        WineStoreFetchDetailLoop = 34,
        /// <summary>
        /// 日汇总-消费实体卡汇总
        /// </summary>
        CashFactSummaryLoop = 36,
        /// <summary>
        /// 日汇总-消费虚拟卡汇总
        /// </summary>
        CashVritualSummaryLoop = 37,
        /// <summary>
        /// 日汇总-消费实体卡消费信息
        /// </summary>
        CashFactConsumptionLoop = 38,
        /// <summary>
        /// 日汇总-消费虚拟卡消费信息
        /// </summary>
        CashVritualConsumptionLoop = 39,
        /// <summary>
        /// 预打印 押金支付信息
        /// </summary>
        DepositPayLoop = 40,
        /// <summary>
        /// 预打印 计时收费明细
        /// </summary>
        TimeChargeItmsLoop = 41,
        /// <summary>
        /// 交班单 挂账客户循环
        /// </summary>
        CreditCustomerLoop = 42,
        /// <summary>
        /// 交班单 挂账会员循环
        /// </summary>
        CreditMemberLoop = 43
    }
}
