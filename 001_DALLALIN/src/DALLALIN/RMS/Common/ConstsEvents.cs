/*
 * Holds the string keys that senders and receivers of the application's notifications must agree
 * on. They are grouped into regions for bills, system and orders, with later keys added below the
 * regions. Every field is a const string whose value, not its field name, is the key a message
 * travels under, and no two fields share a value. Const values are copied into each compiled
 * caller, so a changed value only reaches assemblies rebuilt against this class.
 */
namespace DALLALIN.RMS.Common
{
    /// <summary>
    /// 消息常量定义
    /// </summary>
    public sealed class ConstsEvents
    {
        #region 账单 1 开头
        /// <summary>
        /// The table refresh key and its local variant are different strings, so a receiver of one
        /// does not get messages sent under the other.
        /// </summary>
        public const string TABLE_REFRESH_EVENT = "TABLE_REFRESH_EVENT";        
        public const string LOCAL_TABLE_REFRESH_EVENT = "LOCAL_TABLE_REFRESH_EVENT";
        #endregion

        #region 300 系统 

        /// <summary>
        /// Only the keys are defined here; the payload sent with a network or printer status
        /// message is not fixed by this class.
        /// </summary>
        public const string NETWORK_STATUS_EVENT = "NETWORK_STATUS_EVENT";
        public const string PRINTER_STATUS_EVENT = "PRINTER_STATUS_EVENT";
        /// <summary>
        /// 全拼音键盘显示与否改变
        /// </summary>
        public const string FULL_KEYBOARD_VISIBLE_CHANGED = "FULL_KEYBOARD_VISIBLE_CHANGED";

        /// <summary>
        /// A key separate from the visibility-changed key above; code that listens for one does not
        /// receive the other.
        /// </summary>
        public const string FULL_KEYBOARD_CLOSE_EVENT = "FULL_KEYBOARD_CLOSE_EVENT";

        /// <summary>
        /// Takeout has two keys, one for status and one for order data changes, and sender and
        /// receiver must use the same one.
        /// </summary>
        public const string TAKEOUT_STATUS_EVENT = "TAKEOUT_STATUS_EVENT";

        public const string TAKEOUT_ORDER_DATA_CHANGED_EVENT = "TAKEOUT_ORDER_DATA_CHANGED_EVENT";

        /// <summary>
        /// 客户端 新版本消息
        /// </summary>
        public const string NEW_VERSION_MESSAGE_EVENT = "NEW_VERSION_MESSAGE_EVENT";

        /// <summary>
        /// 称重重量改变
        /// </summary>
        public const string WEIGHT_CHANGED = "WEIGHT_CHANGED";


        /// <summary>
        /// 称重器状态
        /// </summary>
        public const string WEIGHT_STATUS_CHANGE = "WEIGHT_STATUS_CHANGE";

        
        /// <summary>
        /// 均摊金额变化
        /// </summary>
        public const string CROSS_DISH_CHANGE = "CROSS_DISH_CHANGE";


        /// <summary>
        /// 无操作的事件
        /// </summary>
        public const string NO_OPERATION_EVENT = "NO_OPERATION_EVENT";


        /// <summary>
        /// The second-screen key and the close and configure keys below are three separate strings.
        /// </summary>
        public const string SECOND_SCREEN_EVENT = "SECOND_SCREEN_EVENT";

        public const string CLOSE_SCREEN_EVENT = "CLOSE_SCREEN_EVENT";
        public const string CONFIG_SCREEN_EVENT = "CONFIG_SCREEN_EVENT";

        public const string SALEOUT_CHANGE_EVENT = "SALEOUT_CHANGE_EVENT";

        #endregion

        #region 600 订单

        /// <summary>
        /// The only key in the order region; its value has no underscores between SAVE, ORDER and
        /// DISH, so code matching a literal must use this exact spelling.
        /// </summary>
        public const string SAVEORDERDISH_EVENT = "SAVEORDERDISH_EVENT";

        #endregion

        /// <summary>
        /// 2021-08-02 登陆账户名变化
        /// </summary>
        public const string LOGIN_USER_CHANGED = "LOGIN_USER_CHANGED";

        /// <summary>
        /// 2022-10-14 日结打印后重置打印状态
        /// </summary>
        public const string DAY_SETTLEMENT_EVENT = "DAY_SETTLEMENT_EVENT";

        /// <summary>
        /// 是否有新订单 美团 /饿了么/外卖
        /// </summary>
        public const string HasNewMeituanOrderEvent = "HasNewMeituanOrderEvent";
        /// <summary>
        /// These new-order keys use mixed-case values equal to their field names, unlike the
        /// upper-case values in the regions above.
        /// </summary>
        public const string HasNewElmOrderEvent = "HasNewElmOrderEvent";
        public const string HasNewWxTakeoutOrderEvent = "HasNewWxTakeoutOrderEvent";

        /// <summary>
        /// 2023-09-19 选择打印Logo
        /// </summary>
        public const string SELECT_IMAGE_EVENT = "SELECT_IMAGE_EVENT";

        #region 2023-11-9 二维码支付

        /// <summary>
        /// 扫码枪扫码支付报错
        /// </summary>
        public const string HasScanbarPayError = "HasScanbarPayError";

        /// <summary>
        /// 微信扫码支付结果
        /// </summary>
        public const string HasWXPayResult = "HasWXPayResult";

        /// <summary>
        /// 微信扫码点餐待出品的菜品数量
        /// </summary>
        public const string WXOrderDishRemindCount = "WXOrderDishRemindCount";
        #endregion

        /// <summary>
        /// 2024-04-20 退菜申请 有新的退菜订单
        /// </summary>
        public const string HasTakeoutRefundOrder = "HasReceiveTakeoutOrder";

        /// <summary>
        /// 2024-04-20 通知外卖&小程序&云中台 等 已经取消和退菜的 处理状态了
        /// </summary>
        public const string TakeoutHandlerDataChanged = "TakeoutHandlerDataChanged";

        /// <summary>
        /// 2024-06-08 通知某些页面刷新数据如：点餐加载
        /// </summary>
        public const string REFRESH_PAGE = "RefreshPage";

        /// <summary>
        /// 2024-07-29 全局 显示成功提示
        /// </summary>
        public const string ShowInfoMessage = "ShowInfoMessage";
        /// <summary>
        /// 2024-09-30 全局 显示失败提示
        /// </summary>
        public const string ShowErrorMessage = "ShowErrorMessage";

        /// <summary>
        /// 2024-10-12 打开打印管理
        /// </summary>
        public const string OPEN_PRINT_MANAGER = "OpenPrintManager";
        /// <summary>
        /// 2024-10-16 打开钱箱
        /// </summary>
        public const string OPEN_CASH_BOX_NOTIFY = "OPEN_CASH_BOX_NOTIFY";
        /// <summary>
        /// 2025-02-24 通知打印管理 打印账单凭证
        /// </summary>
        public const string LOCAL_PRINT_NOTIFY = "LOCAL_PRINT_NOTIFY";
        /// <summary>
        /// 2025-02-24 通知打印厨打
        /// </summary>
        public const string NEW_KITCHENPRINT_NOTIFY = "NEW_KITCHENPRINT_NOTIFY";
        /// <summary>
        /// 2025-02-24 刷新打印机状态
        /// </summary>
        public const string PRINTER_STATUS_REFRESH_NOTIFY = "PRINTER_STATUS_REFRESH_NOTIFY";

        /// <summary>
        /// 2025-04-28 点餐全局数据状态改变
        /// </summary>
        public const string ORDER_DISH_CHANGED = "ORDER_DISH_CHANGED";

        /// <summary>
        /// 2025-05-13 使分类列表跳转到指定分类位置默认滚动到该分类上方
        /// </summary>
        public const string DISH_SCROLL_GO_DISH_TYPE = "DISH_SCROLL_GO_DISH_TYPE";

        /// <summary>
        /// 2025-08-13 通知分类主界面跳转到 点餐界面
        /// </summary>
        public const string DISH_TYPE_SELECT_GO_DISH = "DISH_TYPE_SELECT_GO_DISH";

        /// <summary>
        /// Its value repeats the field name. REFRESH_PAGE and OPEN_PRINT_MANAGER are cases where
        /// value and name differ, so keys should be referred to through the field, not spelled from
        /// its name.
        /// </summary>
        public const string TEMPLATE_MODE_SHOW_SHOP_CAR= "TEMPLATE_MODE_SHOW_SHOP_CAR";

    }
}
