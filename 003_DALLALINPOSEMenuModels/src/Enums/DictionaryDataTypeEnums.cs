namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 字典类型
    /// </summary>
    public enum DictionaryDataTypeEnums
    {
        /// <summary>
        /// 系统设置
        /// </summary>
        System = 0,
        /// <summary>
        /// iPad设置
        /// </summary>
        iPad = 1,
        /// <summary>
        /// 点单设置
        /// </summary>
        OrderDish,
        /// <summary>
        /// 快餐设置
        /// </summary>
        Snack,
        /// <summary>
        /// 厨房信息申请
        /// </summary>
        KitchenApply,
        /// <summary>
        /// 打印参数设置
        /// </summary>
        PrtParaSet,
        /// <summary>
        /// 打印机基础数据
        /// </summary>
        PrtBasePara,
        /// <summary>
        /// 数据库备份
        /// </summary>
        DatabaseBackup = 8,
        /// <summary>
        /// 前台按钮图片
        /// </summary>
        FuncDisplayIndex,
        /// <summary>
        /// 会员设置
        /// </summary>
        MemberSet,
        /// <summary>
        /// 自动升级
        /// </summary>
        AutoUpgrate,
        /// <summary>
        /// 网络状态及电量
        /// </summary>
        NetworkStatu,
        /// <summary>
        /// 日报表设置
        /// </summary>
        DayReportSet,
        /// <summary>
        /// 短信设置
        /// </summary>
        Sms,
        /// <summary>
        /// 餐饮操作设置
        /// </summary>
        DiningConfig = 30,

        /// <summary>
        /// BM设置
        /// </summary>
        BMSetting = 100,
        /// <summary>
        /// BM测试设置
        /// </summary>
        BMTestSetting = 101,
        /// <summary>
        /// 前台收银设置
        /// </summary>
        POSSetting = 102,
        /// <summary>
        /// 前台收银测试设置
        /// </summary>
        POSTestSetting = 103,
        /// <summary>
        /// 点菜宝设置
        /// </summary>
        DCBSetting = 104,
        /// <summary>
        /// 打印中心设置
        /// </summary>
        PrintCenterSetting = 105,
        /// <summary>
        /// 服务监控配置
        /// </summary>
        ServiceMonitorSetting = 106,
        /// <summary>
        /// API配置
        /// </summary>
        APISetting = 107,
        /// <summary>
        /// Config members have explicit values, so their listing order does not matter. The
        /// implicit members above number on from the last explicit value: OrderDish is 2 through
        /// PrtBasePara 6, DatabaseBackup is set to 8 so 7 is skipped, then FuncDisplayIndex is 9
        /// through Sms 14. A new implicit member after Sms would take 15. Keep stored numbers
        /// unchanged, because renumbering would misread saved dictionary rows.
        /// </summary>
        Config1003 = 1003,
        Config1001 = 1001,
        Config1005 = 1005,
        Config1002 = 1002,
        Config1020 = 1020,
        /// <summary>
        /// 系统设置（同 System）
        /// </summary>
        Sys = System,
        /// <summary>
        /// 点菜设置：CookingNotUseCanRateDiscount 属 DiningConfigKeys（同 DiningConfig）
        /// </summary>
        点菜设置 = DiningConfig,
        /// <summary>
        /// 小数金额模式：ENABLED_DISH_SMALL_AMOUNT、DISH_SMALL_AMOUNT_TYPE 属 OrderDishConfigKeys（同 OrderDish）
        /// </summary>
        小数金额模式 = OrderDish,
        /// <summary>
        /// 销售设置：IS_MAX_SPECIAL_NUM_PER_TABLE、MAX_SPECIAL_NUM_PER_TABLE 属 OrderDishConfigKeys（同 OrderDish）
        /// </summary>
        SalesSystem = OrderDish,
    }
}
