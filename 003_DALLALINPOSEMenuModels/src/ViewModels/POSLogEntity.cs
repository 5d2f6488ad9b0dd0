using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// POS日志记录功能键类型
    /// </summary>
    public enum POSLogFunctionType
    {
        /// <summary>
        /// 开台
        /// </summary>
        [EnumDescription("开台")]
        Bill = 1,

        /// <summary>
        /// 点单
        /// </summary>
        [EnumDescription("点单")]
        Dish = 5,

        /// <summary>
        /// 结算
        /// </summary>
        [EnumDescription("结算")]
        Payment = 10,

        /// <summary>
        /// 外卖
        /// </summary>
        [EnumDescription("外卖")]
        TakeOut = 15,


        /// <summary>
        /// 沽清
        /// </summary>
        [EnumDescription("沽清")]
        SaleOut = 20,

        /// <summary>
        /// 日结
        /// </summary>
        [EnumDescription("日结")]
        Daysettlement = 25,

        /// <summary>
        /// 反结账
        /// </summary>
        [EnumDescription("反结账")]
        RePayment = 30,

        /// <summary>
        /// 交班
        /// </summary>
        [EnumDescription("交班")]
        ShiftExchange = 35,

        /// <summary>
        /// 预订
        /// </summary>
        [EnumDescription("预订")]
        Reservation = 40,

        /// <summary>
        /// 登录/登出
        /// </summary>
        [EnumDescription("登录/登出")]
        UserLoginout = 45,

        /// <summary>
        /// 登录（同 UserLoginout）
        /// </summary>
        [EnumDescription("登录/登出")]
        Login = UserLoginout,

        /// <summary>
        /// 其它
        /// </summary>
        [EnumDescription("其它")]
        Other = 50,
    }

    /// <summary>
    /// POS日志记录操作类型
    /// </summary>
    public enum POSLogOperationType
    {
        /// <summary>
        /// 开台
        /// </summary>
        [EnumDescription("开台")]
        OpenTable = 1,

        /// <summary>
        /// 修改台信息
        /// </summary>
        [EnumDescription("修改台信息")]
        TableHeading = 5,

        /// <summary>
        /// 并台
        /// </summary>
        [EnumDescription("并台")]
        CombineTable = 10,

        /// <summary>
        /// 加台
        /// </summary>
        [EnumDescription("加台")]
        AddTable = 15,

        /// <summary>
        /// 搭台
        /// </summary>
        [EnumDescription("搭台")]
        SplitTable = 20,

        /// <summary>
        /// 换台
        /// </summary>
        [EnumDescription("换台")]
        ChangeTable = 25,


        /// <summary>
        /// 撤销开台
        /// </summary>
        [EnumDescription("撤销开台")]
        CancelTable = 30,

        /// <summary>
        ///撤单
        /// </summary>
        [EnumDescription("撤单")]
        CancelOrder = 31,

        /// <summary>
        /// 下单
        /// </summary>
        [EnumDescription("下单")]
        OrderDishes = 100,

        /// <summary>
        /// 赠送
        /// </summary>
        [EnumDescription("赠送")]
        PresentDishes = 105,

        /// <summary>
        /// 积分兑换
        /// </summary>
        [EnumDescription("积分兑换")]
        ScoreExchangeDishes = 106,

        /// <summary>
        /// 退货
        /// </summary>
        [EnumDescription("退货")]
        CancelDishes = 115,

        /// <summary>
        /// 商品转台
        /// </summary>
        [EnumDescription("商品转台")]
        DishTransferTable = 120,


        /// <summary>
        /// 改价
        /// </summary>
        [EnumDescription("改价")]
        ChangeDishPrice = 125,

        /// <summary>
        /// 退单
        /// </summary>
        [EnumDescription("退单")]
        RetuenOrder = 140,

        /// <summary>
        /// 称重
        /// </summary>
        [EnumDescription("称重")]
        DishWeight = 141,

        /// <summary>
        /// 催单
        /// </summary>
        [EnumDescription("催单")]
        ReminderDish = 142,

        /// <summary>
        /// 删除线上订单
        /// </summary>
        [EnumDescription("删除线上订单")]
        DelOnlineOrder = 143,

        /// <summary>
        /// 叫起
        /// </summary>
        [EnumDescription("叫起")]
        WaitCallUp = 144,

        /// <summary>
        /// 划菜
        /// </summary>
        [EnumDescription("划菜")]
        CrossDish = 145,


        /// <summary>
        /// 折扣
        /// </summary>
        [EnumDescription("折扣")]
        PaymentDiscount = 200,

        /// <summary>
        /// 预结
        /// </summary>
        [EnumDescription("预结")]
        Prepay = 205,

        /// <summary>
        /// 撤销预结
        /// </summary>
        [EnumDescription("撤销预结")]
        UndoPrepay = 208,

        /// <summary>
        /// 结账
        /// </summary>
        [EnumDescription("结账")]
        PayTheBill = 210,

        /// <summary>
        /// 会员消费
        /// </summary>
        [EnumDescription("会员消费")]
        MemberConsumption = 215,

        /// <summary>
        /// 减免金额
        /// </summary>
        [EnumDescription("减免金额")]
        ManulCutAmount = 216,

        /// <summary>
        /// 退款
        /// </summary>
        [EnumDescription("退款")]
        RefundAmount = 217,

        /// <summary>
        /// 沽清
        /// </summary>
        [EnumDescription("沽清")]
        SaleOut = 300,

        /// <summary>
        /// 取消沽清
        /// </summary>
        [EnumDescription("取消沽清")]
        CancelSaleOut = 305,

        /// <summary>
        /// 沽清清空
        /// </summary>
        [EnumDescription("沽清清空")]
        ClearSaleOut = 306,

        /// <summary>
        /// 日结
        /// </summary>
        [EnumDescription("日结")]
        DaySettlement = 400,

        /// <summary>
        /// 反日结
        /// </summary>
        [EnumDescription("反日结")]
        ReDaySettlement = 405,

        /// <summary>
        /// 批量日结
        /// </summary>
        [EnumDescription("批量日结")]
        BatchDaySettlement = 410,

        /// <summary>
        /// 反结账
        /// </summary>
        [EnumDescription("反结账")]
        RePayment = 500,

        /// <summary>
        /// 交班
        /// </summary>
        [EnumDescription("交班")]
        ShiftExchange = 600,

        /// <summary>
        /// 新增
        /// </summary>
        [EnumDescription("新增")]
        AddReservation = 700,

        /// <summary>
        /// 修改
        /// </summary>
        [EnumDescription("修改")]
        ModifyReservation = 705,

        /// <summary>
        /// 取消
        /// </summary>
        [EnumDescription("取消")]
        CancelReservation = 710,

        /// <summary>
        /// 退订金
        /// </summary>
        [EnumDescription("退订金")]
        ReturnDownPayment = 715,

        /// <summary>
        /// 预订入座
        /// </summary>
        [EnumDescription("预订入座")]
        ReservationToOrder = 720,


        /// <summary>
        /// 登录
        /// </summary>
        [EnumDescription("登录")]
        Login = 730,

        /// <summary>
        /// 登出
        /// </summary>
        [EnumDescription("登出")]
        Logout = 731,

        /// <summary>
        /// 注销
        /// </summary>
        [EnumDescription("注销")]
        Logoff = 732,

        /// <summary>
        /// 删除本地数据
        /// </summary>
        [EnumDescription("删除本地数据")]
        DeleteOfflineData = 740,

        /// <summary>
        /// 删除云端数据
        /// </summary>
        [EnumDescription("删除云端数据")]
        DeleteOnlineData = 741,

    }

    /// <summary>
    /// 出品分组显示方式
    /// </summary>
    public enum PrtGroupLineType
    {
        /// <summary>
        /// 显示数量
        /// </summary>
        ShowAmount = 1,
        /// <summary>
        /// 显示线
        /// </summary>
        ShowLine = 2
    }
}
