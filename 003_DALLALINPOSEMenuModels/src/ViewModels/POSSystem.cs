/*
 * Declares plain data types for the point-of-sale client, with no logic of their own. A nested
 * enumeration gives each operation the client tells apart a fixed integer code and a Chinese
 * display label through EnumDescriptionAttribute. A settings class holds print options, a few of
 * which start at non-zero defaults. A serializable record holds one grouped line of dishes with
 * its amounts. No method here reads or writes these values, so their meaning lies wholly in the
 * code that consumes them.
 */
using DALLALIN.RMS.Common;
using System;
using DALLALIN.POS.EMenu.Models.ViewModels;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// Only wraps the nested Operation enumeration, which callers reach as POSSystem.Operation; the
    /// class has no members of its own.
    /// </summary>
    public class POSSystem
	{
        /// <summary>
        /// 系统操作类
        /// </summary>
        public enum Operation{

            /// <summary>
            /// Every member has an explicit integer, so declaration order has no effect and members
            /// can be moved. Renumbering one changes what a cast to int yields, and which member
            /// any integer held elsewhere maps to. Every value is currently distinct; C# would
            /// accept a repeated value silently, and name lookups for that value would then be
            /// ambiguous. These first three, 2001 to 2003, are shift query, daily summary and sales
            /// summary.
            /// </summary>
            [EnumDescriptionAttribute("交班查询")]
            Settle_Query=2001,

            [EnumDescriptionAttribute("日汇总")]
            Settle_Daily_Report=2002,

            [EnumDescriptionAttribute("销售汇总")]
            Settle_Sale_Report=2003,

            /// <summary>
            /// Payment and settlement codes sit mostly in the 2100s but are not declared in numeric
            /// order: this one is 2118 yet comes before pre-settle at 2100. Find members by value,
            /// not by position.
            /// </summary>
            [EnumDescriptionAttribute("付款")]
            Pay_Settle_PayMoney=2118,

            [EnumDescriptionAttribute("预结")]
            Pay_Settle_Pay=2100,

            /// <summary>
            /// Cancel pre-settle is 2117, far from the 2100 it undoes; the pairing is by name only.
            /// </summary>
            [EnumDescriptionAttribute("撤销预结")]
            Pay_Settle_CancelPay=2117,

            [EnumDescriptionAttribute("预打印")]
            Pay_Pre_Print=2112,

            /// <summary>
            /// Checkout is 2101, one above pre-settle at 2100.
            /// </summary>
            [EnumDescriptionAttribute("结账")]
            Pay_Settle_Settle=2101,

            [EnumDescriptionAttribute("会员消费")]
            Pay_Member_Consumption=2119,

            /// <summary>
            /// Discount-related codes run from here: discount schemes 2105, whole-order discount
            /// 2115, item discount 2116, waived service fee 2110, waived minimum charge 2111 and
            /// amount reduction 2120.
            /// </summary>
            [EnumDescriptionAttribute("折扣方案")]
            Pay_Settle_DiscountSchemes=2105,

            [EnumDescriptionAttribute("整单折扣")]
            Pay_Settle_OrderDiscount=2115,

            [EnumDescriptionAttribute("商品折扣")]
            Pay_Settle_DishDiscount=2116,

            [EnumDescriptionAttribute("免服务费")]
            Pay_Settle_FreeServiceFee=2110,

            [EnumDescriptionAttribute("免最低消费")]
            Pay_Settle_FreeMinCharge=2111,

            [EnumDescriptionAttribute("减免金额")]
            Pay_Settle_FreeDiscount=2120,

            [EnumDescriptionAttribute("加菜")]
            Pay_Settle_AddDish=2121,

            /// <summary>
            /// This member (2122) and Pay_PaymentMethod_Credit (2130) carry the same label. Any
            /// lookup from label back to member cannot tell them apart by label alone.
            /// </summary>
            [EnumDescriptionAttribute("挂账")]
            Pay_Settle_Credit=2122,

            [EnumDescriptionAttribute("停电预结")]
            Pay_Settle_NoPowerPrint=2125,

            [EnumDescriptionAttribute("开发票")]
            Pay_Invoice_Money=2126,

            /// <summary>
            /// Codes 2127 through 2135 form an unbroken run of payment methods: cash, member card,
            /// bank card, credit account, free order, voucher, deposit, WeChat Pay and Alipay.
            /// </summary>
            [EnumDescriptionAttribute("现金")]
            Pay_PaymentMethod_Cash=2127,

            [EnumDescriptionAttribute("会员卡")]
            Pay_PaymentMethod_MemberCard=2128,

            [EnumDescriptionAttribute("银行卡")]
            Pay_PaymentMethod_BankCard=2129,

            [EnumDescriptionAttribute("挂账")]
            Pay_PaymentMethod_Credit=2130,

            [EnumDescriptionAttribute("免单")]
            Pay_PaymentMethod_Free=2131,

            [EnumDescriptionAttribute("票券")]
            Pay_PaymentMethod_Voucher=2132,

            [EnumDescriptionAttribute("订金")]
            Pay_PaymentMethod_Subscription=2133,

            [EnumDescriptionAttribute("微信支付")]
            Pay_PaymentMethod_WXPay=2134,

            [EnumDescriptionAttribute("支付宝支付")]
            Pay_PaymentMethod_ZFBPay=2135,

            /// <summary>
            /// Reprint local kitchen ticket (2142) and show desktop (2143) are declared ahead of
            /// 2139 to 2141, which follow them.
            /// </summary>
            [EnumDescriptionAttribute("本机厨单")]
            Re_Print_Local_Bill=2142,

            [EnumDescriptionAttribute("显示桌面")]
            Show_Desktop=2143,

            /// <summary>
            /// 2139 is consumption without a member card; 2140 and 2141, though prefixed
            /// Pay_PaymentMethod_, are a waived tea charge and a ratio discount.
            /// </summary>
            [EnumDescriptionAttribute("无卡消费")]
            NoMemberCard_Consumption = 2139,

            [EnumDescriptionAttribute("免茶位")]
            Pay_PaymentMethod_FreeTea = 2140,

            [EnumDescriptionAttribute("比例折扣")]
            Pay_PaymentMethod_RateDiscount = 2141,

            /// <summary>
            /// Timer-charge codes 2144 to 2147 cover change, stop, delete and add, in that numeric
            /// order.
            /// </summary>
            [EnumDescriptionAttribute("修改计时")]
            ChangeTimerCharge = 2144,

            [EnumDescriptionAttribute("停止时计")]
            StopTimerCharge = 2145,

            [EnumDescriptionAttribute("删除计时")]
            DeleteTimerCharge = 2146,

            [EnumDescriptionAttribute("增加计时")]
            AddTimerCharge = 2147,

            /// <summary>
            /// Deposit codes 2148 to 2150 cover using a deposit, printing its slip and deleting a
            /// deposit payment.
            /// </summary>
            [EnumDescriptionAttribute("使用押金")]
            UseDeposit = 2148,

            [EnumDescriptionAttribute("打印押金小票")]
            PrintDeposit =  2149,

            [EnumDescriptionAttribute("删除押金支付")]
            DeleteDepositPay = 2150,

            /// <summary>
            /// Refund uses 4005, outside the 2100s block it is declared in. The member after it
            /// returns to 2151, the highest code in this block.
            /// </summary>
            [EnumDescriptionAttribute("微信/支付宝退款")]
            WX_Ali_Refund = 4005,

            [EnumDescriptionAttribute("美团手动核销")]
            ManualCheckMTTicket = 2151,

            /// <summary>
            /// 餐厅模式    
            /// </summary>
            [EnumDescriptionAttribute("新增")]
            Dining_Order_Add=2201,


            /// <summary>
            /// Booking codes have gaps: 2202, 2206 and 2208 to 2213 belong to no member. The used
            /// ones are add 2201, query 2203, seat a booking 2204, edit 2205, cancel 2207, refund
            /// deposit 2214 and print 2215.
            /// </summary>
            [EnumDescriptionAttribute("查询")]
            Dining_Order_Query=2203,


            [EnumDescriptionAttribute("预订入座")]
            Dining_Order_Come=2204,


            [EnumDescriptionAttribute("修改")]
            Dining_Order_Edit=2205,

            [EnumDescriptionAttribute("打印")]
            Dining_Order_Print=2215,

            [EnumDescriptionAttribute("取消")]
            Dining_Order_Cancel=2207,

            [EnumDescriptionAttribute("退订金")]
            Book_Order_Return=2214,


            /// <summary>
            /// Sold-out or limited-quantity sale stands alone at 2400.
            /// </summary>
            [EnumDescriptionAttribute("沽清/限量销售")]
            Dining_Dish_SaleOut=2400,


            [EnumDescriptionAttribute("团体开台")]
            Dining_Table_MulOpen=2600, 

            /// <summary>
            /// Reverse checkout has two codes: 2601 for the operator's own orders only and 4004 for
            /// others' orders. A test against one value never matches the other.
            /// </summary>
            [EnumDescriptionAttribute("仅反结账自己订单")]
            Dining_ReSettle=2601, 

            [EnumDescriptionAttribute("可反结账他人订单")]
            Dining_ReSettle_Else=4004, 

            [EnumDescriptionAttribute("本机参数")]
            Dining_Print_Set=2603, 

            [EnumDescriptionAttribute("打印维护")]
            Print_Setting=2604, 

            /// <summary>
            /// Cash drawer 2606, then day-end 2607, reverse day-end 2608 and batch day-end 2609.
            /// </summary>
            [EnumDescriptionAttribute("开钱箱")]
            Dining_Open_Cashbox=2606,
            
            [EnumDescriptionAttribute("日结")]
            Dining_Day_Settlement=2607,

            [EnumDescriptionAttribute("反日结")]
            Dining_Reverse_Day_Settlement=2608,

            [EnumDescriptionAttribute("批量日结")]
            Dining_Batch_Day_Settlement=2609,


            /// <summary>
            /// Mode switch 2613, image download 2615 and unlock 2616 continue the 2600s. The
            /// operation log between them uses 2817.
            /// </summary>
            [EnumDescriptionAttribute("模式切换")]
            Snack_ChangeMode=2613,

            [EnumDescriptionAttribute("下载商品图片")]
            DownLoad_Image=2615,
            
            [EnumDescriptionAttribute("操作日志")]
            Operation_Log=2817,

            [EnumDescriptionAttribute("解锁")]
            Dining_Table_UnLock=2616,

            

            /// <summary>
            /// 点餐
            /// </summary>
            [EnumDescriptionAttribute("开台")]
            Dining_Table_Open=2700,


            /// <summary>
            /// Clear table is 2701, directly after open table at 2700.
            /// </summary>
            [EnumDescriptionAttribute("清台")]
            Dining_Table_Clear=2701,


            /// <summary>
            /// The ordering block uses 2800 to 2862 but mixes in 4000-range codes: package item
            /// replacement 4006, temporary dish 4115, rename item 4120 and order-without-print
            /// 4002.
            /// </summary>
            [EnumDescriptionAttribute("点单")]
            Dining_Dish_Order=2800, 


            [EnumDescriptionAttribute("套餐替换商品")]
            Package_Replace_Dish=4006,

            [EnumDescriptionAttribute("点临时菜")]
            Order_Temp_Dish=4115,


            [EnumDescriptionAttribute("删除菜品")]
            DeleteDish=2805,

            [EnumDescriptionAttribute("商品改名")]
            DishModifyName=4120,


            /// <summary>
            /// Placing an order is 2810; placing it without printing is a separate code, 4002, so
            /// each can be told apart.
            /// </summary>
            [EnumDescriptionAttribute("下单")]
            Dining_Dish_Do=2810,

            [EnumDescriptionAttribute("下单不打印")]
            Dining_Dish_Do_No_Print = 4002,

            /// <summary>
            /// Serving is 2820, weight confirmation 2830 and item return 2840, spaced by tens.
            /// </summary>
            [EnumDescriptionAttribute("划单")]
            Dining_Dish_Serving = 2820,

            [EnumDescriptionAttribute("确认称重")]
            Dining_Table_ConfirmWeight=2830,


            [EnumDescriptionAttribute("退货")]
            Dining_Dish_Return=2840,

            /// <summary>
            /// Shares its label with Takeout_ReturnOrder at 3004; only the code separates
            /// whole-bill return here from the takeout one.
            /// </summary>
            [EnumDescriptionAttribute("退单")]
            Dining_Bill_Return = 2902,
       
            /// <summary>
            /// Table and item actions run without gaps from 2841 to 2850: item table transfer,
            /// hurry, gift or cancel gift, return print, header edit, table change, table share,
            /// add table, merge or unmerge, and cancel table opening.
            /// </summary>
            [EnumDescriptionAttribute("商品转台")]
            Dining_Dish_ChgTab=2841, 

            [EnumDescriptionAttribute("催菜")]
            Dining_Dish_Fast=2842, 

            [EnumDescriptionAttribute("赠送/取消")]
            Dining_Dish_Present=2843, 


            [EnumDescriptionAttribute("退货打印")]
            Dining_Dish_Return_Print=2844, 


            [EnumDescriptionAttribute("修改台头")]
            Dining_Table_Edit=2845, 


            [EnumDescriptionAttribute("换台")]
            Dining_Table_Change=2846, 

            [EnumDescriptionAttribute("搭台")]
            Dining_Table_Cut=2847, 


            [EnumDescriptionAttribute("加台")]
            Dining_Table_AddMore=2848, 


            [EnumDescriptionAttribute("并台/取消")]
            Dining_Table_Merge=2849, 

            [EnumDescriptionAttribute("撤销开台")]
            Dining_Table_Cancel=2850, 


            /// <summary>
            /// After 2850 the block skips 2851, 2852 and 2857, which no member uses.
            /// </summary>
            [EnumDescriptionAttribute("修改单价")]
            Dining_Table_Change_Dish_Price=2856, 

            [EnumDescriptionAttribute("外卖/取消")]
            Dining_OutOrder_Cancel=2858, 

            [EnumDescriptionAttribute("打印台单")]
            Dining_Print_TableOrder=2859, 

            [EnumDescriptionAttribute("起菜/整单起菜")]
            Dining_SendOrder=2860, 

            /// <summary>
            /// These two keep their names as spelled, AddToPakcageDish included; renaming one
            /// breaks every reference by name but leaves the integers unchanged.
            /// </summary>
            [EnumDescriptionAttribute("移出套餐")]
            MoveOutFromPackageDish=2861, 
            [EnumDescriptionAttribute("移入到套餐")]
            AddToPakcageDish=2862,

            /// <summary>
            /// Quick-service codes 2853 to 2855 are dine-in, takeaway and hold bill. They fill part
            /// of the gap left below 2856 although declared after 2862.
            /// </summary>
            [EnumDescriptionAttribute("堂食")]
            Snack_EatHrere=2853, 

            [EnumDescriptionAttribute("外带")]
            Snack_TakeAway=2854, 

            [EnumDescriptionAttribute("挂单")]
            Snack_HangBill=2855, 

            /// <summary>
            /// Order query is 2900. Reprint cashier bill, reissue invoice, change payment, change
            /// handler and upgrade check follow from 2903 to 2907; 2902 is the bill return above.
            /// </summary>
            [EnumDescriptionAttribute("查单")]
            Snack_QueryOrder=2900, 

            [EnumDescriptionAttribute("补打银单")]
            Snack_PrintCashier=2903, 

            [EnumDescriptionAttribute("补开发票")]
            Snack_ReInvoice=2904, 

            [EnumDescriptionAttribute("修改付款")]
            Change_Payment=2905, 
            [EnumDescriptionAttribute("修改处理人")]
            Change_ConsumptionCasher=2906,

            [EnumDescriptionAttribute("检测版本升级")]
            Check_Upgrade=2907,

            /// <summary>
            /// 外卖
            /// </summary>
            [EnumDescriptionAttribute("外卖订单")]
            Dining_TakeOutSendDish =3001,

            /// <summary>
            /// Takeout handling runs from 3001 to 3011 with no gaps: reject, accept, return, ready
            /// to deliver, reprint bill, reprint tag, choose courier, settle, multi-payment settle
            /// and ready for pickup.
            /// </summary>
            [EnumDescriptionAttribute("拒绝外卖单")]
            Takeout_Rejected =3002,

            [EnumDescriptionAttribute("接受外卖单")]
            Takeout_Accept =3003,


            [EnumDescriptionAttribute("退单")]
            Takeout_ReturnOrder =3004,


            [EnumDescriptionAttribute("可配送")]
            Takeout_Sended =3005,

            [EnumDescriptionAttribute("补打账单")]
            Takeout_PrintOrder =3006,

            [EnumDescriptionAttribute("补打标签")]
            Takeout_PrintTag =3007,  


            [EnumDescriptionAttribute("选择配送员")]
            Takeout_SelectSender =3008, 

            [EnumDescriptionAttribute("结算")]
            Takeout_PayOrder =3009,

            [EnumDescriptionAttribute("多付款结算")]
            Takeout_MultiPayOrder = 3010,

            [EnumDescriptionAttribute("可自提")]
            Takeout_CanSelfTaken = 3011,

            /// <summary>
            /// Report 3100, credit repayment 3150, takeout order 3200, takeout status 3300 and
            /// queue calling 4000 each stand alone.
            /// </summary>
            [EnumDescriptionAttribute("POS报表")]
            Report_POSReport =3100,

            [EnumDescriptionAttribute("挂账还款")]
            Pay_CreditBill =3150,

            [EnumDescriptionAttribute("外卖下单")]
            Snack_SendOut =3200,


            [EnumDescriptionAttribute("外卖状态")]
            Takeout_OpenStatus =3300,

            [EnumDescriptionAttribute("排队叫号")]
            QueuingForCall =4000,

            /// <summary>
            /// 会员
            /// </summary>
            [EnumDescriptionAttribute("发卡")]
            Member_SendCard =3500,


            /// <summary>
            /// Member codes run from 3500 to 3523 without gaps. Three members declared among them
            /// use 4121, 4007 and 4008.
            /// </summary>
            [EnumDescriptionAttribute("数据查询")]
            Member_QueryData =3501,


            [EnumDescriptionAttribute("票券查询")]
            Member_TicketQuery =3502,


            [EnumDescriptionAttribute("充值")]
            Member_Recharge =3503,


            [EnumDescriptionAttribute("积分操作")]
            Member_ScoreChange =3504,


            [EnumDescriptionAttribute("修改密码")]
            Member_ChangePassword =3505,


            [EnumDescriptionAttribute("卡状态变更")]
            Member_CardStatusChange =3506,


            [EnumDescriptionAttribute("补卡")]
            Member_RepairCard =3507,


            [EnumDescriptionAttribute("换卡")]
            Member_SwitchCard =3508,


            [EnumDescriptionAttribute("退卡")]
            Member_ReturnCard =3509,


            [EnumDescriptionAttribute("余额调整")]
            Member_CardAdjustBalance =3510,


            [EnumDescriptionAttribute("重置密码")]
            Member_ResetPassword =3511,


            [EnumDescriptionAttribute("卡类型转换")]
            Member_ChangeCardType =3512,


            [EnumDescriptionAttribute("有效期调整")]
            Member_ChangeCardExprieDate =3513,


            [EnumDescriptionAttribute("卡续期")]
            Member_BuyExpire =3514,


            [EnumDescriptionAttribute("修改会员资料")]
            Member_ChangeInfo =3515,


            [EnumDescriptionAttribute("开户金额")]
            Member_ChangeOpenAccountMoney =3516,


            /// <summary>
            /// Balance-adjustment settlement amount is 4121, declared between 3516 and 3517.
            /// </summary>
            [EnumDescriptionAttribute("余额调整结算金额")]
            Member_CardAdjustBalancePayAmount =4121,


            [EnumDescriptionAttribute("售卡金额")]
            Member_ChangeSaleAmout =3517,


            [EnumDescriptionAttribute("退卡余额")]
            Member_ReturnCardAmount =3518,


            [EnumDescriptionAttribute("修改赠送票券数量")]
            Member_ChangeTicketNumber =3519,

            /// <summary>
            /// Member invoicing 3520 and its quota adjustment 3521 keep the Quata spelling in their
            /// names.
            /// </summary>
            [EnumDescriptionAttribute("会员开票")]
            Member_InvoiceQuata =3520,

            [EnumDescriptionAttribute("会员开票额度调整")]
            Member_InvoiceQuataModified =3521,

            [EnumDescriptionAttribute("充值调整赠送金额")]
            Member_ChargeAdjust_GiveMoney = 4007,

            [EnumDescriptionAttribute("跳过消费短信验证")]
            Member_SkipConsumeSmsValid = 4008,

            [EnumDescriptionAttribute("会员发卡工本费调整")]
            Member_SendCard_NominalFeeModified = 3522,

            [EnumDescriptionAttribute("会员发卡优惠金额调整")]
            Member_SendCard_PreferentialAmountModified = 3523,

            /// <summary>
            /// 存酒管理
            /// </summary>
            [EnumDescriptionAttribute("存酒管理")]
            WineStore_Manager = 4100,
            /// <summary>
            /// The wine storage section is the only one fully consecutive: manager 4100, then 4101
            /// to 4110 for add, edit, fetch, two reprints, void, three storage-position actions and
            /// summary.
            /// </summary>
            [EnumDescriptionAttribute("添加存酒")]
            WineStore_Add = 4101,
            [EnumDescriptionAttribute("修改存酒")]
            WineStore_Edit = 4102,
            [EnumDescriptionAttribute("取酒")]
            WineStore_Fetch = 4103,
            [EnumDescriptionAttribute("补打存酒")]
            WineStore_SaveRePrint = 4104,
            [EnumDescriptionAttribute("补打取酒")]
            WineStore_FetchRePrint = 4105,
            [EnumDescriptionAttribute("作废存酒")]
            WineStore_SaveCancel = 4106,
            [EnumDescriptionAttribute("添加存酒位")]
            WineStore_PositionAdd = 4107,
            [EnumDescriptionAttribute("修改存酒位")]
            WineStore_PositionEdit = 4108,
            [EnumDescriptionAttribute("删除存酒位")]
            WineStore_PositionDelete = 4109,
            [EnumDescriptionAttribute("查看存酒汇总")]
            WineStore_Summary = 4110,

        }
    }

    /// <summary>
    /// Holds print options as plain properties with no checks; any combination of values is
    /// accepted.
    /// </summary>
    public class PrintParamSettingVModel
    {
        public int KIT_TOTAL_GROUP { get; set; }

        public bool KIT_TOTAL_MULTI_TABLE { get; set; }

        public bool KIT_SINGLE_PACKAGE_DETAIL { get; set; }

        public bool KIT_SINGLE_WITH_NO_PACKAGE_MAIN { get; set; }

        public bool KIT_SINGLE_MULTI_TABLE { get; set; }

        /// <summary>
        /// Starts at 1 rather than 0, as do KIT_TABLE_NUMBER, KIT_TOTAL_PACKAGE_DETAIL,
        /// POS_GROUP_MONEY_TYPE, POS_BOOK_GROUP_MONEY_TYPE and PRINT_READYPAY_BILL_TYPE. Anything
        /// that builds the object through its parameterless constructor and sets only some
        /// properties leaves these at 1 and the other ints at 0.
        /// </summary>
        public int KIT_TABLE_PRINT_MONENT { get; set; } = 1;

        public int KIT_TABLE_NUMBER { get; set; } = 1;

        public bool KIT_SINGLE_RED_MULT_DISH { get; set; }

        public bool KIT_SINGLE_DISHSERIALNO_BY_REAL_DISHNUM { get; set; }

        public bool KIT_TABLE_DISH_ADD { get; set; }

        public bool KIT_TABLE_DISH_RETURN { get; set; }

        public bool KIT_TABLE_PACKAGE_DETAIL { get; set; }

        public bool KIT_AUTO_PRINT_TABLE { get; set; }

        public bool MergeTableBill { get; set; }

        public bool KIT_TABLE_RETURN_ENABLE { get; set; }

        public int KIT_TABLE_BILL_GROUP { get; set; }

        public bool PRINT_DEFAULT_SHOP_NAME { get; set; }

        public bool PRINT_BILL_TIMER_UNIT_SHOW { get; set; }

        public bool PRINT_BILL_TIMER_PRICE_SHOW { get; set; }

        public bool POS_PACKAGE_DETAIL { get; set; }

        public bool POS_RETURN_DISH_DETAIL { get; set; }

        public bool POS_COOK_WITH_PRICE { get; set; }

        public bool POS_PRINT_BY_DISH_OR_TYPE { get; set; }

        public bool HideSubPackageDishOrgAmount { get; set; }

        public int POS_PRINT_GROUP { get; set; }

        public bool POS_GROUP_DETAIL_AMOUNT_HIDE { get; set; }

        public bool POS_GROUP_DETAIL { get; set; }

        public int KIT_TOTAL_PACKAGE_DETAIL { get; set; } = 1;

        /// <summary>
        /// The three FORMAT_ settings are long, unlike every other numeric setting here, which is
        /// int.
        /// </summary>
        public long FORMAT_CHANGE_DISH_TABLE { get; set; }

        public long FORMAT_CALL_UP_ALL { get; set; }

        public long FORMAT_SWAP_TABLE { get; set; }

        public int POS_BOOK_GROUP { get; set; }

        /// <summary>
        /// The only bool set to true on construction; every other bool starts false.
        /// </summary>
        public bool POS_DISH_ADD { get; set; } = true;

        public int POS_GROUP_MONEY_TYPE { get; set; } = 1;

        public int POS_BOOK_GROUP_MONEY_TYPE { get; set; } = 1;

        public int PackageSubDishOrderType { get; set; }

        public bool PRICECOOKING_PRINT_NEWLINE { get; set; }

        public int PRINT_READYPAY_BILL_TYPE { get; set; } = 1;
    }

    /// <summary>
    /// Runtime serialization of this type captures the backing fields of its auto-properties.
    /// Renaming a property can stop older serialized data from reading back, and the type of
    /// GroupLineWay must itself be serializable for an instance to serialize.
    /// </summary>
    [Serializable]
    public class GroupOrderDish
    {
        /// <summary>
        /// No validation; Name may be null or empty.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Money and the three amount properties are independent; nothing here ties them together
        /// or enforces an order such as AfterDiscountAmount not exceeding DishSaleAmount. Decimal
        /// keeps sums of prices exact: 0.1 plus 0.2 gives exactly 0.3.
        /// </summary>
        public decimal Money { get; set; }

        /// <summary>
        /// Left unset, it holds the default value of its type.
        /// </summary>
        public PrtGroupLineType GroupLineWay { get; set; }

        public decimal DishSaleAmount { get; set; }

        public decimal AfterDiscountAmount { get; set; }

        public decimal DishOrgSaleAmount { get; set; }
    }
}
