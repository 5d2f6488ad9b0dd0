using System.Collections.Concurrent;

namespace DALLALIN.POS.EMenu.Models.Enums;

/// <summary>
/// Each nested class below lists the lookup keys for one settings group. BaseKeys.Keys reads them
/// back by reflection, so adding a public constant to a group also adds it to that group's Keys
/// list.
/// </summary>
public static class DictionaryDataKeys
{
    /// <summary>
    /// 基础配置
    /// </summary>
    public abstract class BaseKeys
    {
        /// <summary>
        /// Returns the string values (not the member names) of every public static field on the
        /// runtime subclass. For example, SystemKeys.Keys contains "TakeoutPrintPreferential" for
        /// the TakeoutPrintNoPreferential member.
        /// </summary>
        public virtual List<string> Keys
        {
            get
            {
                // GetType() gives the concrete subclass, such as SystemKeys, so one cache entry is
                // kept per settings group rather than one for BaseKeys.
                var type = GetType();
                // The cache key is the full type name, including the nested-class path, so groups
                // with the same short name in other namespaces get separate entries.
                var key = type.ToString();
                var keys = new List<string>();
                // The cache is a concurrent map, so this read is safe while another group's list
                // is written below.
                if (_fieldsMapping.ContainsKey(key))
                {
                    // The cached list object itself is returned, so every caller for this type
                    // shares one list. Changes a caller makes to it show up in later calls.
                    keys = _fieldsMapping[key];
                }
                else
                {
                    // GetFields() with no binding flags returns public fields only. That includes
                    // const members, which reflection reports as static literal fields, and also
                    // plain static fields such as CohereDishCookings.
                    var fields = type.GetFields();
                    foreach (var field in fields)
                    {
                        // Instance fields are skipped, so only class-level constants and statics
                        // become keys.
                        if (field.IsPublic && field.IsStatic)
                        {
                            // For a static field the instance argument is ignored, so passing this
                            // only satisfies the signature. A null field value would throw here.
                            keys.Add(field.GetValue(this).ToString());
                        }
                    }

                    // If two threads miss the cache at the same time, both build a list and the
                    // last write wins. The lists hold the same values, so either result is
                    // equivalent.
                    lock (locker)
                    {
                        _fieldsMapping[key] = keys;
                    }
                }

                return keys;
            }
        }

        /// <summary>
        /// This map is shared by all BaseKeys subclasses and lives for the life of the process. It
        /// holds one entry per group type once Keys has been read.
        /// </summary>
        static ConcurrentDictionary<string, List<string>> _fieldsMapping = new ConcurrentDictionary<string, List<string>>();
        static object locker = new object();
    }

    /// <summary>
    /// 系统参数
    /// </summary>
    public sealed class SystemKeys : BaseKeys
    {
        /// <summary>
        /// 厨打参数
        /// </summary>
        public const string KitchenPrintConfigKey = "KitchenPrintConfigKey";

        /// <summary>
        /// OEM LOGO图标
        /// </summary>
        public const string OEM_LOGO_KEY = "OEM_LOGO_Key";

        /// <summary>
        /// OEM 客服电话
        /// </summary>
        public const string OEM_CONTACT_KEY = "OEM_CONTACT_KEY";

        /// <summary>
        /// The stored key is the string value. Renaming a member keeps settings that were already
        /// saved, but changing the value does not.
        /// </summary>
        public const string LocalConfigKey = "LocalConfigKey";
        /// <summary>
        /// 跨店出品配置
        /// </summary>
        public const string LocalCrossConfigKey = "LocalCrossConfigKey";

        /// <summary>
        /// 当前营业日key
        /// </summary>
        public const string CurrentBusinessDateKey = "CurrentBusinessDateKey";

        /// <summary>
        /// 变厨打标记
        /// </summary>
        public const string prt_package_item = "prt_package_item";

        /// <summary>
        /// 变厨打标记
        /// </summary>
        public const string prt_package_maintoitem = "prt_package_maintoitem";

        /// <summary>
        /// 变厨打标记
        /// </summary>
        public const string prt_dish_price = "prt_dish_price";
        /// <summary>
        /// Members named in lower case with underscores are stored under exactly that text. No case
        /// conversion is applied anywhere in the shown code.
        /// </summary>
        public const string no_order_allow_dayset = "no_order_allow_dayset";
        public const string prt_package_details = "prt_package_details";
        public const string settlement_shift_exchange_setting = "settlement_shift_exchange_setting";
        public const string print_center_run_flag = "print_center_run_flag";
        public const string last_all_data_sync_time = "last_all_data_sync_time";

        /// <summary>
        /// Flag-style keys such as this one are listed in Keys like any other value.
        /// </summary>
        public const string api_run_flag = "api_run_flag";

        /// <summary>
        /// This member is static readonly-less rather than const, but it is still public static, so
        /// Keys includes it. It can be reassigned at runtime, and the cached Keys list keeps
        /// whatever value it had on the first read.
        /// </summary>
        public static string CohereDishCookings = "CohereDishCookings";

        /// <summary>
        /// 外卖平台结账送单标识
        /// </summary>
        public const string TakeoutSettleForSent = "TakeoutSettleForSent";

        /// <summary>
        /// 外卖打印是否不含优惠
        /// </summary>
        public const string TakeoutPrintNoPreferential = "TakeoutPrintPreferential";

        /// <summary>
        /// 第三方平台下单自动开台
        /// </summary>
        public const string OpenTableAfterAutoImport = "OpenTableAfterAutoImport";

        /// <summary>
        /// 日统计是否包含空台
        /// </summary>
        public const string DailySummaryContainEmpty = "DailySummaryContainEmpty";

        /// <summary>
        /// 是否自动播放第三方下单语音提示
        /// </summary>
        public const string AutoPlayImportOnlineDishVoice = "AutoPlayImportOnlineDishVoice";

        /// <summary>
        /// 自动导入美团订单默认菜品
        /// </summary>
        public const string MeituanDefaultProduct = "MeituanDefaultProduct";

        /// <summary>
        /// 自动导入抖音订单默认菜品
        /// </summary>
        public const string DouyinTakeoutDefaultProduct = "DouyinTakeoutDefaultProduct";

        /// <summary>
        /// 跨区出品流程
        /// </summary>
        public const string CrossDishFlow = "CrossDishFlow";

        /// <summary>
        /// 寄卡是否启用固定手机号
        /// </summary>
        public const string SendCardMobileRequired = "SendCardMobileRequired";

        /// <summary>
        /// 寄卡是否需要根据手机号自动生成卡号
        /// </summary>
        public const string SendCardNoByMobile = "SendCardNoByMobile";

        /// <summary>
        /// 微信直接支付是否使用会员类型
        /// </summary>
        public const string WxPayPageUseWxMemberType = "WxPayPageUseWxMemberType";

        /// <summary>
        /// Constants without a summary are still part of SystemKeys.Keys.
        /// </summary>
        public const string HideTableOrderAmount = "HideTableOrderAmount";

        /// <summary>
        /// 是否支付后自动结账
        /// </summary>
        public const string AutoSettleAfterPay = "AutoSettleAfterPay";

        public const string SnackRoomEatShowMode = "SnackRoomEatShowMode";

        /// <summary>
        /// 是否线上支付后自动结账
        /// </summary>
        public const string AutoSettleForOnlinePay = "AutoSettleForOnlinePay";

        /// <summary>
        /// 是否扫码支付后自动结账
        /// </summary>
        public const string AutoSettleForScanPay = "AutoSettleForScanPay";

        /// <summary>
        /// 是否会员支付后自动结账
        /// </summary>
        public const string AutoSettleForMemberPay = "AutoSettleForMemberPay";

        /// <summary>
        /// 是否会员支付后自动结账（小食模式）
        /// </summary>
        public const string SnackAutoSettleForMemberPay = "SnackAutoSettleForMemberPay";

        /// <summary>
        /// The value equals the member name, so it is the text that settings are saved and loaded
        /// under.
        /// </summary>
        public const string RfidUseManual = "RfidUseManual";

        public const string StoreWineExpiredRemainDays = "StoreWineExpiredRemainDays";

        public const string AutoSettleCashSaler = "AutoSettleCashSaler";

        public const string CanDaoPaymentId = "CanDaoPaymentId";

        public const string NoDiscountPaymentIds = "NoDiscountPaymentIds";

        /// <summary>
        /// 重印外卖小票是走本地逻辑还是默认走第三方
        /// </summary>
        public const string TakeoutRePrintByLocal = "TakeoutRePrintByLocal";

        /// <summary>
        /// The order of constants within a class has no meaning to Keys beyond the order in which
        /// reflection happens to return the fields.
        /// </summary>
        public const string pos_login_way = "pos_login_way";

        public const string online_book_default_discount_schemes = "online_book_default_discount_schemes";

        /// <summary>
        /// 是否自动结算 1是  0否
        /// </summary>
        public const string auto_settlement = "auto_settlement";

        /// <summary>
        /// 自动结算时间  0：00
        /// </summary>
        public const string auto_settlement_time = "auto_settlement_time";

        /// <summary>
        /// 限制点菜操作必须在指定的营业日设置一致进行(多个)
        /// </summary>
        public const string limit_order_dish_by_business_not_equal = "limit_order_dish_by_business_not_equal";

        /// <summary>
        /// 数据清理规则（日）默认10
        /// </summary>
        public const string data_clearing = "data_clearing";

        /// <summary>
        /// Keys returns only the key names; the type and meaning of each stored value are decided
        /// by the code that reads the setting.
        /// </summary>
        public const string invoice_max_money = "invoice_max_money";

        public const string settlement_with_print = "settlement_with_print";

        public const string enable_sale_schemes = "enable_sale_schemes";

        public const string enable_sale_anti_audit = "enable_sale_anti_audit";

        public const string enable_sale_update = "enable_sale_update";

        /// <summary>
        /// 预点菜号启用 1启用 0停用
        /// </summary>
        public const string enable_auto_code = "enable_auto_code";

        /// <summary>
        /// 预点菜号长度 默认4，长度2-8
        /// </summary>
        public const string auto_code_length = "auto_code_length";

        /// <summary>
        /// 规则点菜号长度 默认4，长度2-8
        /// </summary>
        public const string rule_code_length = "rule_code_length";

        /// <summary>
        /// 菜台餐三种点餐方式菜台名字是否有顺序号 1是  0否 
        /// </summary>
        public const string enable_tab_control_count = "enable_tab_control_count";

        /// <summary>
        /// This belongs with the other prt_package_* keys above, even though it is declared further
        /// down the class.
        /// </summary>
        public const string prt_package_main = "prt_package_main";

        /// <summary>
        /// 是否启用DCB抢单
        /// </summary>
        public const string enable_dcb = "enable_dcb";
        /// <summary>
        /// 保留日志天数
        /// </summary>

        public const string LogFilesReserveDay = "LogFilesReserveDay";

        /// <summary>
        /// 自动接单查询时间间隔
        /// </summary>
        public const string AutoUpdateBookOrderInterval = "AutoUpdateBookOrderInterval";

        /// <summary>
        /// 支付宝订单处理时间间隔
        /// </summary>
        public const string DealAlipayOrderInterval = "DealAlipayOrderInterval";

        /// <summary>
        /// API端口
        /// </summary>
        public const string WebAPIPortKey = "WebAPIPortKey";

        /// <summary>
        /// 指定服务地址
        /// </summary>
        public const string ServiceIPListKey = "ServiceIPListKey";

        /// <summary>
        /// The member name is Pascal case but the stored key is "http_concurrency_count". Code that
        /// looks a setting up by its text must use the value.
        /// </summary>
        public const string HttpConcurrencyCount = "http_concurrency_count";

        /// <summary>
        /// 数据同步之上传每条数据上传的数据量
        /// </summary>
        public const string DataSyncUploadPerDataCount = "datasync_upload_per_data_count";

        /// <summary>
        /// 数据同步之上传计时器的时间间隔
        /// </summary>
        public const string DataSyncUploadTimerInterval = "datasync_upload_timer_interval";

        /// <summary>
        /// 数据同步之下载计时器时间间隔
        /// </summary>
        public const string DataSyncDownloadTimerInterval = "datasync_download_timer_interval";

        /// <summary>
        /// 交易订单上传计时器时间间隔
        /// </summary>
        public const string DiningOrderUploadInterval = "DiningOrderUploadInterval";

        /// <summary>
        /// 下载线上订单时间间隔
        /// </summary>
        public const string DownloadOnlineOrderInterval = "DownloadOnlineOrderInterval";

        /// <summary>
        /// 台位超时分钟数
        /// </summary>
        public const string TableOutOfTimeMinutes = "TableOutOfTimeMinutes";

        /// <summary>
        /// Like the other members here, this is a string key; the unit of the stored value is not
        /// defined in this class.
        /// </summary>
        public const string WriteApiRequestLogTime = "WriteApiRequestLogTime";

        /// <summary>
        /// 微信二维码使用会员扫码
        /// </summary>
        public const string WXQrCodeUseMemberScan = "WXQrCodeUseMemberScan";

        /// <summary>
        /// 下载待同步基础数据后清空POS数据库时间
        /// </summary>
        public const string DownloadDataClearTime = "DownloadDataClearTime";

        /// <summary>
        /// 微信商家扫码二次查询时间间隔
        /// </summary>
        public const string WXBusinessScanInterval = "WXBusinessScanInterval";

        /// <summary>
        /// 外卖二次查询时间间隔
        /// </summary>
        public const string TakeoutBusinessInterval = "TakeoutBusinessInterval";

        /// <summary>
        /// 抖音自动接单开关
        /// </summary>
        public const string EnabledDyAutoAcceptOrder = "EnabledDyAutoAcceptOrder";

        /// <summary>
        /// 储值金额是否乘以服务比例
        /// </summary>
        public const string PresentInServiceFee = "give_money_service_fee";

        /// <summary>
        /// 上传数据是否压缩
        /// </summary>
        public const string UpLoadDataWithCompress = "upload_data_with_compress";

        /// <summary>
        /// 开启美团自动接单
        /// </summary>
        public const string EnabledMtAutoAcceptOrder = "EnabledMtAutoAcceptOrder";

        /// <summary>
        /// 开启饿了么自动接单
        /// </summary>
        public const string EnabledElmAutoAcceptOrder = "EnabledElmAutoAcceptOrder";

        /// <summary>
        /// 开启餐道自动接单
        /// </summary>
        public const string EnabledCdAutoAcceptOrder = "EnabledCdAutoAcceptOrder";

        /// <summary>
        /// 自动确认赠菜
        /// </summary>
        public const string AutoConfirmGiveDish = "AutoConfirmGiveDish";

        /// <summary>
        /// 启用会员卡余额支付限制
        /// </summary>
        public const string EnabledCardMoneyLimit = "EnabledCardMoneyLimit";

        /// <summary>
        /// 启用点菜多次后提示
        /// </summary>
        public const string EnabledOrderManyTimesRemind = "EnabledOrderManyTimesRemind";

        /// <summary>
        /// 关必点菜是自动划菜
        /// </summary>
        public const string CloseRestaurantOrderDishAutoHuang = "CloseRestaurantOrderDishAutoHuang";

        /// <summary>
        /// 是否显示预订
        /// </summary>
        public const string EnabledShowBook = "EnabledShowBook";

        /// <summary>
        /// 点菜-手动增菜（空、整桌）时是否自动织入折扣价方案
        /// </summary>
        public const string AddDishAutoDiscount = "AddDishAutoDiscount";

        /// <summary>
        /// 会员卡余额支付限制
        /// </summary>
        public const string CardMoneyLimit = "CardMoneyLimit";

        /// <summary>
        /// 日结账上报菜品大类统计方式：1销售大类 2点菜大类
        /// </summary>
        public const string DailyReportDishTypeStatisticsType = "DailyReportDishTypeStatisticsType";

        /// <summary>
        /// 默认退款原因
        /// </summary>
        public const string DefaultReturnAmount = "DefaultReturnAmount";

        /// <summary>
        /// 退款默认业务
        /// </summary>
        public const string ReturnCardMoneyBusinessType = "ReturnCardMoneyBusinessType";

        /// <summary>
        /// 菜品销售汇总报表菜品组类型：1销售大类 2点菜大类
        /// </summary>
        public const string SaleReportDishGroupType = "SaleReportDishGroupType";

        /// <summary>
        /// 第三方团购券自动关台
        /// </summary>
        public const string AutoCloseForThirdFixedTicketPayment = "AutoCloseForThirdFixedTicketPayment";

        /// <summary>
        /// 启用自动日结
        /// </summary>
        public const string EnabledAutoDaySettlement = "EnabledAutoDaySettlement";

        /// <summary>
        /// 自动日结业务时间（1：当天 2：前一天）
        /// </summary>
        public const string AutoDaySettlementDayType = "AutoDaySettlementDayType";

        /// <summary>
        /// This pairs with AutoDaySettlementDayType above. The two keys are looked up separately.
        /// </summary>
        public const string AutoDaySettlementTime = "AutoDaySettlementTime";

        /// <summary>
        /// Any new SystemKeys constant automatically shows up in SystemKeys.Keys because it is
        /// collected by reflection.
        /// </summary>
        public const string OrderDishAutoImportPackageBox = "OrderDishAutoImportPackageBox";

        /// <summary>
        /// 台位显示金额类型：0应收、1营收
        /// </summary>
        public const string TableShowAmountType = "TableShowAmountType";
    }

    #region ipad配置
    /// <summary>
    /// iPad settings group. Its stored keys are lower case with an ipad_ prefix, while the member
    /// names are upper case.
    /// </summary>
    public sealed class IpadConfigKeys : BaseKeys
    {
        /// <summary>
        /// 是否启用被操作菜品在其他终端删除验证
        /// </summary>
        public const string IPAD_VERIFY_ORDER_DISH = "ipad_verify_order_dish";
        /// <summary>
        /// 是否启用自助点菜入座
        /// </summary>
        public const string IPAD_SELF_HELP_AUTO_OPEN_TABLE = "ipad_self_help_auto_open_table";
        /// <summary>
        /// 菜品排序依据
        /// </summary>
        public const string IPAD_DISH_SORT_BY_KEY = "ipad_dish_sort_by";
        /// <summary>
        /// 菜品排序方向
        /// </summary>
        public const string IPAD_DISH_SORT_DIRECTION_KEY = "ipad_dish_sort_Direction";
        /// <summary>
        /// 手机日志二维码
        /// </summary>
        public const string IPAD_LOG_ICO_KEY = "ipad_log_ico";
        /// <summary>
        /// 手机日志二维码(旧版)
        /// </summary>
        public const string IPAD_LOG_ICO_KEY2 = "ipad_log_ico2";
        /// <summary>
        /// 摘要模式配置
        /// </summary>
        public const string IPAD_DISH_SUMMARY_KEY = "ipad_dish_summary";
        /// <summary>
        /// 开台结账后自动点菜生成iPad订单
        /// </summary>
        public const string IPAD_ORDER_DISH_FOLLOW_OPEN_TABLE_KEY = "ipad_order_dish_follow_open_table";

        /// <summary>
        /// Mpos登录页面底部Logo
        /// </summary>
        public const string MposLogo = "MposLogo";
    }
    #endregion

    #region 短信通知
    /// <summary>
    /// SMS settings group. Its Keys list includes the login name and password keys, so any code
    /// that walks this list reaches those entries too.
    /// </summary>
    public sealed class SmsConfigKeys : BaseKeys
    {
        /// <summary>
        /// 短信服务供应商
        /// </summary>
        public const string SMS_SUPPLIER = "sms_supplier";
        /// <summary>
        /// 短信签名
        /// </summary>
        public const string SMS_SIGNATURE = "sms_signature";
        /// <summary>
        /// 短信平台登录名
        /// </summary>
        public const string SMS_LOGIN_NAME = "sms_login_name";
        /// <summary>
        /// 短信平台登录密码
        /// </summary>
        public const string SMS_LOGIN_PWD = "sms_login_pwd";
        /// <summary>
        /// 日结账短信发送接收电话
        /// </summary>
        public const string SMS_DAY_SETTLEMENT_PHONES = "sms_day_settlement_phones";
        /// <summary>
        /// 发送结果保留月数
        /// </summary>
        public const string SMS_RETAIN_MONTHS = "sms_retain_months";
        /// <summary>
        /// 预订提醒时间间隔
        /// </summary>
        public const string SMS_BOOK_REMIND_MIN = "sms_book_remind_min";
        /// <summary>
        /// POS轮询本地数据库
        /// </summary>
        public const string SMS_QUERY_FREQUENCY = "sms_query_frequency";
        /// <summary>
        /// 需要更新资源文件
        /// </summary>
        public const string SMS_NEED_UPDATE_RESOURCE = "sms_need_update_resource";
    }
    #endregion

    /// <summary>
    /// 小食配置
    /// </summary>
    public sealed class SnackKeys : BaseKeys
    {
        /// <summary>
        /// 小食模式是否使用桌台标记
        /// </summary>
        public const string SNACK_DINING_TABLE = "snack_dining_table";

        /// <summary>
        /// 第三方外卖是否使用桌台标记
        /// </summary>
        public const string THIRD_TAKEOUT_DINING_TABLE = "WaimaiDiningTable";

        /// <summary>
        /// 是否是小食模式
        /// </summary>
        public const string IS_SNACK_MODE = "is_snack_mode";

        /// <summary>
        /// 小食UI样式
        /// </summary>
        public const string SNACK_UI_STYLE = "SNACK_UI_STYLE";

        /// <summary>
        /// 外卖点单提醒声音
        /// </summary>
        public const string IS_TABLE_NUMBER = "is_table_number";

        /// <summary>
        /// 外卖点单新订单提醒
        /// </summary>
        public const string TAKEOUT_REMIND = "takeout_remind";

        /// <summary>
        /// 外卖点单新订单撤单提醒
        /// </summary>
        public const string TAKEOUT_REMIND_WARN = "takeout_Remind_Warn";

        /// <summary>
        /// 外卖点单称重提醒开始时间
        /// </summary>
        public const string SEND_BEGIN_TIME = "send_begin_time";

        /// <summary>
        /// 外卖点单称重提醒结束时间
        /// </summary>
        public const string SEND_END_TIME = "send_end_time";

        /// <summary>
        /// 外卖点单称重提醒结束时间
        /// </summary>
        public const string SEND_PRINT_CASH_BILL = "send_print_cash_bill";

        /// <summary>
        /// 显示店口
        /// </summary>
        public const string SHOW_BRANDNO_NAME = "show_brandNo_name";

        /// <summary>
        /// 小食是否开启录入人数按钮
        /// </summary>
        public const string SNACK_INPUT_PERSON_NUM = "snack_input_person_num";

        /// <summary>
        /// ipadmsg
        /// </summary>
        public const string SnackSettleMessage = "SnackSettleMessage";
    }

    /// <summary>
    /// 餐厅配置
    /// </summary>
    public sealed class DiningConfigKeys : BaseKeys
    {
        /// <summary>
        /// 常用优惠方案
        /// </summary>
        public const string often_discount = "often_discount";

        /// <summary>
        /// 在线订单保留时间
        /// </summary>
        public const string online_order_reserve_time = "online_order_reserve_time";

        /// <summary>
        /// 允许预定间隔时间
        /// </summary>
        public const string allow_book_interval = "allow_book_interval";

        /// <summary>
        /// 舍入规则类型
        /// </summary>
        public const string cut_change_rule_type = "cut_change_rule_type";

        /// <summary>
        /// 舍入规则（分）
        /// </summary>
        public const string cut_change_rule = "cut_change_rule";

        /// <summary>
        /// 是否自动舍分
        /// </summary>
        public const string is_auto_cut_change = "is_auto_cut_change";

        /// <summary>
        /// 是否自动空台
        /// </summary>
        public const string is_auto_clear_table = "is_auto_clear_table";

        /// <summary>
        /// 是否标记服务菜
        /// </summary>
        public const string is_mark_serving_dish = "is_mark_serving_dish";

        /// <summary>
        /// 低消超时包含服务费
        /// </summary>
        public const string is_fee_in_min_charge = "is_fee_in_min_charge";

        /// <summary>
        /// 自动日结开始时间 
        /// </summary>
        public const string settlement_begin_time = "settlement_begin_time";

        /// <summary>
        /// 自动日结结束时间 
        /// </summary>
        public const string settlement_end_time = "settlement_end_time";


        /// <summary>
        /// This is the only DiningConfigKeys member whose value is Pascal case; the others are
        /// lower case with underscores.
        /// </summary>
        public const string CookingNotUseCanRateDiscount = "CookingNotUseCanRateDiscount";
    }

    /// <summary>
    /// This is a separate group holding a single key. Its value, "current_business_date", is
    /// different from SystemKeys.CurrentBusinessDateKey, so the two are looked up as distinct
    /// settings.
    /// </summary>
    public sealed class DiningConfigCanUpKeys : BaseKeys
    {
        /// <summary>
        /// 当前营业日
        /// </summary>
        public const string CurrentBusinessDate = "current_business_date";
    }

    /// <summary>
    /// 厨打参数配置集合
    /// </summary>
    public sealed class PrtParameterKeys : BaseKeys
    {
        /// <summary>
        /// 总单套餐明细
        /// </summary>
        public const string KIT_TOTAL_PACKAGE_DETAIL = "kit_total_package_detail";
        /// <summary>
        /// 总单分组
        /// </summary>
        public const string KIT_TOTAL_GROUP = "kit_total_group";
        /// <summary>
        /// 台位汇总单分组
        /// </summary>
        public const string KIT_TABLE_BILL_GROUP = "kit_table_bill_group";
        /// <summary>
        /// 总单显示同行多台菜品序号
        /// </summary>
        public const string KIT_TOTAL_MULTI_TABLE = "kit_total_multi_table";
        /// <summary>
        /// 分单套餐明细
        /// </summary>
        public const string KIT_SINGLE_PACKAGE_DETAIL = "kit_single_package_detail";
        /// <summary>
        /// 分单是否只打印套餐子菜
        /// </summary>
        public const string KIT_SINGLE_WITH_NO_PACKAGE_MAIN = "kit_single_with_no_package_main";
        /// <summary>
        /// 分单同行多台菜品序号
        /// </summary>
        public const string KIT_SINGLE_MULTI_TABLE = "kit_single_multi_table";
        /// <summary>
        /// 分单退菜只打印负数菜
        /// </summary>
        public const string KIT_SINGLE_RED_MULT_DISH = "kit_single_red_mult_dish";
        /// <summary>
        /// 台位套餐明细
        /// </summary>
        public const string KIT_TABLE_PACKAGE_DETAIL = "kit_table_package_detail";
        /// <summary>
        /// 台位退菜是否需退菜厨打单
        /// </summary>
        public const string KIT_TABLE_DISH_RETURN = "kit_table_dish_return";
        /// <summary>
        /// 台位增菜是否需增菜厨打单
        /// </summary>
        public const string KIT_TABLE_DISH_ADD = "kit_table_dish_add";
        /// <summary>
        /// 翻台后自动打印台位汇总单
        /// </summary>
        public const string KIT_AUTO_PRINT_TABLE = "kit_auto_print_table";
        /// <summary>
        /// 并台后自动打印台位汇总单
        /// </summary>
        public const string MergeTableBill = "MergeTableBill";
        /// <summary>
        /// 台位汇总单打印时刻
        /// </summary>
        public const string KIT_TABLE_PRINT_MONENT = "kit_table_print_monent";
        /// <summary>
        /// 台位汇总单序号规则(单或者组)
        /// </summary>
        public const string KIT_TABLE_NUMBER = "kit_table_number";
        /// <summary>
        /// 启用台位退单
        /// </summary>
        public const string KIT_TABLE_RETURN_ENABLE = "kit_table_return_enable";
        /// <summary>
        /// 点菜单加菜方式
        /// </summary>
        public const string POS_DISH_ADD = "pos_dish_add";
        /// <summary>
        /// 点菜单显示套餐明细
        /// </summary>
        public const string POS_PACKAGE_DETAIL = "pos_package_detail";
        /// <summary>
        /// 点菜单回退菜品明细样式
        /// </summary>
        public const string POS_RETURN_DISH_DETAIL = "pos_return_dish_detail";

        /// <summary>
        /// 最终套餐不显示子菜原价
        /// </summary>
        public const string HideSubPackageDishOrgAmount = "HideSubPackageDishOrgAmount";
        /// <summary>
        /// 是否打印分组
        /// </summary>
        public const string POS_PRINT_GROUP = "pos_print_group";
        /// <summary>
        /// 分组里的菜品金额显示方式  
        /// </summary>
        public const string POS_GROUP_DETAIL = "pos_group_detail";
        /// <summary>
        /// 分组金额类型 
        /// </summary>
        public const string POS_GROUP_MONEY_TYPE = "pos_group_money_type";
        /// <summary>
        /// 做法是菜单时加单价
        /// </summary>
        public const string POS_COOK_WITH_PRICE = "pos_cook_with_price";
        /// <summary>
        /// 内容打印方式  
        /// </summary>
        public const string POS_PRINT_BY_DISH_OR_TYPE = "pos_print_by_dish_or_type";
        /// <summary>
        /// 预结单分组 
        /// </summary>
        public const string POS_BOOK_GROUP = "pos_book_group";
        /// <summary>
        /// 预结单分组金额类型  
        /// </summary>
        public const string POS_BOOK_GROUP_MONEY_TYPE = "pos_book_group_money_type";
        /// <summary>
        /// 预结日结单优惠条数设置
        /// </summary>
        public const string PRINT_READYPAY_BILL_TYPE = "PRINT_READYPAY_BILL_TYPE";
        /// <summary>
        /// 预结日结打印时店名与公司名
        /// </summary>
        public const string PRINT_DEFAULT_SHOP_NAME = "PRINT_DEFAULT_SHOP_NAME";

        /// <summary>
        /// 单、组打印菜品序号按照当前菜品点了多少份厨打
        /// </summary>
        public const string KIT_SINGLE_DISHSERIALNO_BY_REAL_DISHNUM = "Kit_Single_DishSerialNo_By_Real_DishNum";

        /// <summary>
        /// 打印账单包厢单位费用是否显示时间
        /// </summary>
        public const string PRINT_BILL_TIMER_UNIT_SHOW = "PRINT_BILL_TIMER_UNIT_SHOW ";
        /// <summary>
        /// 打印账单包厢单位点菜原单价是否显示时间
        /// </summary>
        public const string PRINT_BILL_TIMER_PRICE_SHOW = "PRINT_BILL_TIMER_PRICE_SHOW";
        /// <summary>
        /// 套餐子菜厨打打印顺序
        /// </summary>
        public const string PackageSubDishOrderType = "PackageSubDishOrderType";
        /// <summary>
        /// 转台单
        /// </summary>
        public const string FORMAT_CHANGE_DISH_TABLE = "format_change_dish_table";

        /// <summary>
        /// 换台单
        /// </summary>
        public const string FORMAT_SWAP_TABLE = "format_swap_table";

        /// <summary>
        /// 未上菜总单
        /// </summary>
        public const string FORMAT_CALL_UP_ALL = "format_call_up_all";

        /// <summary>
        /// The value has no trailing space, unlike PRINT_BILL_TIMER_UNIT_SHOW above, whose stored
        /// key ends with a space that becomes part of the lookup text.
        /// </summary>
        public const string PRICECOOKING_PRINT_NEWLINE= "PRICECOOKING_PRINT_NEWLINE";
    }

    /// <summary>
    /// 数据库备份参数
    /// </summary>
    public sealed class DataBaseBackupKeys : BaseKeys
    {
        /// <summary>
        /// 备份方式
        /// </summary>
        public const string backup_daysettlement_isauto = "backup_daysettlement_isauto";
        /// <summary>
        /// 自动备份频次
        /// </summary>
        public const string backup_timer_setting = "backup_timer_setting";
        /// <summary>
        /// 备份保存目录
        /// </summary>
        public const string backup_path = "backup_path";
        /// <summary>
        /// 备份数量
        /// </summary>
        public const string backup_keepnum = "backup_keepnum";
    }

    /// <summary>
    /// 会员配置参数
    /// </summary>
    public sealed class MemberKeys : BaseKeys
    {
        /// <summary>
        /// 会员充值自动打印
        /// </summary>
        public const string enable_recharge_auto_print = "enable_recharge_auto_print";
        /// <summary>
        /// 会员密码验证
        /// </summary>
        public const string enable_member_pwd_check = "enable_member_pwd_check";
        /// <summary>
        /// 启用非即日消费
        /// </summary>
        public const string enable_not_immediate_consumption = "enable_not_immediate_consumption";
        /// <summary>
        /// 启用员工选择
        /// </summary>
        public const string enable_staff_selected = "enable_staff_selected";
        /// <summary>
        /// 制卡密码设置
        /// </summary>
        public const string build_card_pwd_value = "build_card_pwd_value";
        /// <summary>
        /// 会员卡密码重置
        /// </summary>
        public const string card_pwd_value = "card_pwd_value";
        /// <summary>
        /// 启用会员选择
        /// </summary>
        public const string enable_card_selected = "enable_card_selected";
        /// <summary>
        /// 默认读卡方式(仅一体化pos软件生效)
        /// </summary>
        public const string read_card_type_value = "read_card_type_value";
        /// <summary>
        /// 磁卡码掩码
        /// </summary>
        public const string magcard_mask_value = "magcard_mask_value";
        /// <summary>
        /// 会员支付不参与优惠
        /// </summary>
        public const string member_pay_no_discount = "member_pay_no_discount";
        /// <summary>
        /// 启用预订自动匹配会员身份
        /// </summary>
        public const string book_cus_to_member = "book_cus_to_member";
        /// <summary>
        /// MemberKeys and APISettingKeys declare many identical string values. Both groups
        /// therefore read and write the same stored settings for those keys.
        /// </summary>
        public const string member_type_id = "member_type_id";
    }

    /// <summary>
    /// 日报表显示配置
    /// </summary>
    public sealed class DayReportSetKeys : BaseKeys
    {
        /// <summary>
        /// 现金支付
        /// </summary>
        public const string day_rpt_cash_show = "day_rpt_cash_show";
        /// <summary>
        /// 签账
        /// </summary>
        public const string day_rpt_stl_cash_show = "day_rpt_stl_cash_show";
        /// <summary>
        /// 会员卡充值
        /// </summary>
        public const string day_rpt_recharge_cash_show = "day_rpt_recharge_cash_show";
        /// <summary>
        /// 会员卡次数充值
        /// </summary>
        public const string day_rpt_credit_cash_show = "day_rpt_credit_cash_show";
        /// <summary>
        /// 定金
        /// </summary>
        public const string day_rpt_book_cash_show = "day_rpt_book_cash_show";
        /// <summary>
        /// 退款
        /// </summary>
        public const string day_rpt_return_card_cash_show = "day_rpt_return_card_cash_show";
        /// <summary>
        /// 退菜
        /// </summary>
        public const string day_rpt_return_dish = "day_rpt_return_dish";
        /// <summary>
        /// 赠菜
        /// </summary>
        public const string day_rpt_present_dish = "day_rpt_present_dish";
        /// <summary>
        /// 菜品应收
        /// </summary>
        public const string day_rpt_amount = "day_rpt_amount";
        /// <summary>
        /// 折扣优惠
        /// </summary>
        public const string day_rpt_discount_amount = "day_rpt_discount_amount";
        /// <summary>
        /// 手工折让
        /// </summary>
        public const string day_rpt_manual_cut_amount = "day_rpt_manual_cut_amount";
        /// <summary>
        /// 抹零
        /// </summary>
        public const string day_rpt_small_amount = "day_rpt_small_amount";
        /// <summary>
        /// 菜品金额
        /// </summary>
        public const string day_rpt_dish_amount = "day_rpt_dish_amount";
        /// <summary>
        /// 超时费
        /// </summary>
        public const string day_rpt_time_out_amount = "day_rpt_time_out_amount";
        /// <summary>
        /// 低消补差
        /// </summary>
        public const string day_rpt_fill_minimum_charge = "day_rpt_fill_minimum_charge";
        /// <summary>
        /// 低消补差赠送
        /// </summary>
        public const string day_rpt_free_fill_minimum_charge = "day_rpt_free_fill_minimum_charge";
        /// <summary>
        /// 服务费
        /// </summary>
        public const string day_rpt_service_fee = "day_rpt_service_fee";
        /// <summary>
        /// 服务费赠送
        /// </summary>
        public const string day_rpt_free_service_fee = "day_rpt_free_service_fee";
        /// <summary>
        /// 计时费
        /// </summary>
        public const string day_rpt_time_charge = "day_rpt_time_charge";
        /// <summary>
        /// 交易总额
        /// </summary>
        public const string day_rpt_should_pay = "day_rpt_should_pay";
        /// <summary>
        /// 实收
        /// </summary>
        public const string day_rpt_fact_pay = "day_rpt_fact_pay";
        /// <summary>
        /// 营收合计
        /// </summary>
        public const string day_rpt_virtual_pay = "day_rpt_virtual_pay";
        /// <summary>
        /// 台次
        /// </summary>
        public const string day_rpt_bill_count = "day_rpt_bill_count";
        /// <summary>
        /// 台均消费
        /// </summary>
        public const string day_rpt_per_bill_amount = "day_rpt_per_bill_amount";
        /// <summary>
        /// 台均实消
        /// </summary>
        public const string day_rpt_per_bill_fact_amount = "day_rpt_per_bill_fact_amount";
        /// <summary>
        /// 台均营收
        /// </summary>
        public const string day_rpt_per_bill_should_pay = "day_rpt_per_bill_should_pay";
        /// <summary>
        /// 人数
        /// </summary>
        public const string day_rpt_person_count = "day_rpt_person_count";
        /// <summary>
        /// 人均消费
        /// </summary>
        public const string day_rpt_per_person_amount = "day_rpt_per_person_amount";
        /// <summary>
        /// 人均实消
        /// </summary>
        public const string day_rpt_per_person_fact_amount = "day_rpt_per_person_fact_amount";
        /// <summary>
        /// 人均营收
        /// </summary>
        public const string day_rpt_per_person_should_pay = "day_rpt_per_person_should_pay";
        /// <summary>
        /// 报表隐藏0值
        /// </summary>
        public const string day_rpt_no_show_zearo = "day_rpt_no_show_zearo";
        /// <summary>
        /// 报表隐藏0值
        /// </summary>
        public const string day_rpt_show_percent = "day_rpt_show_percent";
    }

    /// <summary>
    /// 开单参数配置
    /// </summary>
    public sealed class OrderDishConfigKeys : BaseKeys
    {
        /// <summary>
        /// 虚拟餐台限制
        /// </summary>
        public const string MERGE_TABLE_WITH_VIRTUAL = "MERGE_TABLE_WITH_VIRTUAL";

        /// <summary>
        /// 开启计时点单收费
        /// </summary>
        public const string ENABLED_TIMER_CHARGE = "ENABLED_TIMER_CHARGE";
        /// <summary>
        /// 计时点单收费计入低消
        /// </summary>
        public const string IS_TIMER_CHARGE_IN_MIN_CHARGE = "IS_TIMER_CHARGE_IN_MIN_CHARGE";
        /// <summary>
        /// 录入服务员方式
        /// </summary>
        public const string INPUT_WAITER_TYPE = "INPUT_WAITER_TYPE";

        /// <summary>
        /// 是否获取库存为零天数验证码
        /// </summary>
        public const string IsFetchWineValidSms = "IsFetchWineValidSms";

        /// <summary>
        /// 随机价菜品点击弹框是否需要确认
        /// </summary>
        public const string RANDOM_PRICE_DISH_CONFIRM = "RANDOM_PRICE_DISH_CONFIRM";

        /// <summary>
        /// 启用台位限制
        /// </summary>
        public const string IS_MAX_SPECIAL_NUM_PER_TABLE = "IS_MAX_SPECIAL_NUM_PER_TABLE";

        /// <summary>
        /// 台位限制
        /// </summary>
        public const string MAX_SPECIAL_NUM_PER_TABLE = "MAX_SPECIAL_NUM_PER_TABLE";

        /// <summary>
        /// 是否启用点单序号
        /// </summary>
        public const string IS_DISH_SERIAL_DCB_RULE = "IS_DISH_SERIAL_DCB_RULE";

        /// <summary>
        /// As with the other keys in this group, the stored key is the upper-case name text.
        /// </summary>
        public const string IS_ENABLE_SHIFT_ESTIMATED_AMOUNT = "IS_ENABLE_SHIFT_ESTIMATED_AMOUNT";

        /// <summary>
        /// 启用台位提醒
        /// </summary>
        public const string ENABLE_REMIND_TABLE_TAKEN = "ENABLE_REMIND_TABLE_TAKEN";

        /// <summary>
        /// 台位提醒类型
        /// </summary>
        public const string REMIND_TABLE_TAKEN_TYPE = "REMIND_TABLE_TAKEN_TYPE";

        /// <summary>
        /// 台位提醒分钟
        /// </summary>
        public const string REMIND_TABLE_TAKEN_MUNITE = "REMIND_TABLE_TAKEN_MUNITE";

        /// <summary>
        /// 台位提醒轮询时间
        /// </summary>
        public const string REMIND_TABLE_TAKEN_INTERVAL_MUNITE = "REMIND_TABLE_TAKEN_INTERVAL_MUNITE";

        /// <summary>
        /// Undocumented keys in this group still take part in OrderDishConfigKeys.Keys.
        /// </summary>
        public const string CONFIRM_WEIGHT_DISH_NUM = "CONFIRM_WEIGHT_DISH_NUM";

        /// <summary>
        /// The value matches the member name exactly.
        /// </summary>
        public const string DAY_SETTLE_CLEAR_SALEOUT = "DAY_SETTLE_CLEAR_SALEOUT";

        /// <summary>
        /// 点单自助菜品大类选择做法
        /// </summary>
        public const string IS_SHOW_DISH_TYPE_COOKIE_AFTER_ORDER = "IS_SHOW_DISH_TYPE_COOKIE_AFTER_ORDER";

        /// <summary>
        /// 开单多单位菜品在桌台点菜界面的单位选择默认
        /// </summary>
        public const string MULTI_DISH_UNIT_CHOICE_DEFAULT = "MULTI_DISH_UNIT_CHOICE_DEFAULT";

        /// <summary>
        /// 点单自助菜品做法选择
        /// </summary>
        public const string IS_SHOW_DISH_COOKIE_AFTER_ORDER = "IS_SHOW_DISH_COOKIE_AFTER_ORDER";

        /// <summary>
        /// 交接班交班方式
        /// </summary>
        public const string SHIFT_EXCHANGE_TYPE = "SHIFT_EXCHANGE_TYPE";

        /// <summary>
        /// 服务费计算基数
        /// </summary>
        public const string SERVICE_FEE_WAY = "SERVICE_FEE_WAY";

        /// <summary>
        /// 台位UI模式
        /// </summary>
        public const string DINING_TABLE_UI_MODEL = "DINING_TABLE_UI_MODEL";

        /// <summary>
        /// 交接班开始时间
        /// </summary>
        public const string ShiftStartTime = "ShiftStartTime";

        /// <summary>
        /// 启用门店
        /// </summary>
        public const string ENABLE_BRAND = "ENABLE_BRAND";

        /// <summary>
        /// 结账界面默认显示门店入账金额
        /// </summary>
        public const string SHOW_BRAND_WHEN_PAY = "SHOW_BRAND_WHEN_PAY";

        /// <summary>
        /// 此桌菜同桌台号堆叠
        /// </summary>
        public const string ORDER_DISH_ADD_UP = "ORDER_DISH_ADD_UP";

        /// <summary>
        /// 点单摘要模式是否启用小额抹零
        /// </summary>
        public const string ENABLED_DISH_SMALL_AMOUNT = "ENABLED_DISH_SMALL_AMOUNT";

        /// <summary>
        /// 小额抹零处理方式
        /// </summary>
        public const string DISH_SMALL_AMOUNT_TYPE = "DISH_SMALL_AMOUNT_TYPE";



        /// <summary>
        /// 入库单是否补充菜品剩余数量
        /// </summary>
        public const string IntoStockIsSupplyDishNumber = "IntoStockIsSupplyDishNumber";


        /// <summary>
        /// 隐藏菜品原价
        /// </summary>
        public const string IS_HIDE_DISH_PRICE = "IS_HIDE_DISH_PRICE";

        /// <summary>
        /// 隐藏菜品编码
        /// </summary>
        public const string IS_HIDE_DISH_CODE = "IS_HIDE_DISH_CODE";

        /// <summary>
        /// 自动将套餐菜品生成套餐
        /// </summary>
        public const string AutoCombinationPackage = "AutoCombinationPackage";
    }

    #region 打印中心配置项
    /// <summary>
    /// The logging groups below each declare a LogLevel member, but the values differ
    /// ("PrintCenterLogLevel", "DCBLogLevel", and so on), so each component keeps its own setting.
    /// </summary>
    public sealed class PrintCenterSettingKeys : BaseKeys
    {
        /// <summary>
        /// 自动检测打印机
        /// </summary>
        public const string AutoCheckPrinter = "AutoCheckPrinter";

        /// <summary>
        /// 打印中心日志等级
        /// </summary>
        public const string LogLevel = "PrintCenterLogLevel";
    }

    #endregion

    #region DCB配置项
    /// <summary>
    /// This group has only one key. Its LogLevel is separate from the other groups' LogLevel
    /// because the string values differ.
    /// </summary>
    public sealed class DCBSettingKeys : BaseKeys
    {
        /// <summary>
        /// DCB日志等级
        /// </summary>
        public const string LogLevel = "DCBLogLevel";
    }
    #endregion

    #region Boss管理配置项
    /// <summary>
    /// The member name LogLevel is reused across groups; only the string value "BMLogLevel"
    /// identifies this setting.
    /// </summary>
    public sealed class BMSettingKeys : BaseKeys
    {
        /// <summary>
        /// 后台管理日志等级
        /// </summary>
        public const string LogLevel = "BMLogLevel";
    }
    #endregion

    #region POS端配置项

    /// <summary>
    /// This group's Keys list contains the single value "POSLogLevel".
    /// </summary>
    public sealed class POSSettingKeys : BaseKeys
    {
        /// <summary>
        /// POS端日志等级
        /// </summary>
        public const string LogLevel = "POSLogLevel";
    }
    #endregion

    /// <summary>
    /// API相关配置项
    /// </summary>
    public sealed class APISettingKeys : BaseKeys
    {
        /// <summary>
        /// API服务器端的日志等级
        /// </summary>
        public const string LogLevel = "APILogLevel";

        /// <summary>
        /// 会员充值自动打印
        /// </summary>
        public const string enable_recharge_auto_print = "enable_recharge_auto_print";
        /// <summary>
        /// 会员密码验证
        /// </summary>
        public const string enable_member_pwd_check = "enable_member_pwd_check";
        /// <summary>
        /// 启用非即日消费
        /// </summary>
        public const string enable_not_immediate_consumption = "enable_not_immediate_consumption";
        /// <summary>
        /// 启用员工选择
        /// </summary>
        public const string enable_staff_selected = "enable_staff_selected";
        /// <summary>
        /// 启用会员选择
        /// </summary>
        public const string enable_card_selected = "enable_card_selected";
        /// <summary>
        /// 默认读卡方式(仅一体化pos软件生效)
        /// </summary>
        public const string read_card_type_value = "read_card_type_value";
        /// <summary>
        /// 磁卡码掩码
        /// </summary>
        public const string magcard_mask_value = "magcard_mask_value";
        /// <summary>
        /// 会员支付不参与优惠
        /// </summary>
        public const string member_pay_no_discount = "member_pay_no_discount";
        /// <summary>
        /// 启用预订自动匹配会员身份
        /// </summary>
        public const string book_cus_to_member = "book_cus_to_member";
        /// <summary>
        /// This is the same value as MemberKeys.member_type_id, so both refer to one stored
        /// setting.
        /// </summary>
        public const string member_type_id = "member_type_id";

        /// <summary>
        /// 是否启用线上支付过程数据日志
        /// </summary>
        public const string EnableOnlinePayLog = "enable_online_pay_log";
    }

    /// <summary>
    /// 原因录入请求key配置
    /// </summary>
    public sealed class ReasonInputRequestKeys : BaseKeys
    {
        /// <summary>
        /// 退菜原因录入
        /// </summary>
        public const string ReturnDish = "ReturnDish";

        /// <summary>
        /// 赠菜原因录入
        /// </summary>
        public const string Present = "Present";

        /// <summary>
        /// 折扣原因录入
        /// </summary>
        public const string Discount = "Discount";

        /// <summary>
        /// 预订取消原因录入
        /// </summary>
        public const string BookCancel = "BookCancel";

        /// <summary>
        /// 反结账原因录入
        /// </summary>
        public const string AntiPayment = "AntiPayment";

        /// <summary>
        /// 调价原因录入
        /// </summary>
        public const string ChangePrice = "ChangePrice";

        /// <summary>
        /// 反日结原因录入
        /// </summary>
        public const string AntiDaySettlement = "AntiDaySettlement";

        /// <summary>
        /// These reason-input keys are request identifiers and are listed by Keys like setting
        /// keys.
        /// </summary>
        public const string StatusAdjust = "StatusAdjust";

        /// <summary>
        /// The value equals the member name.
        /// </summary>
        public const string BackCard = "BackCard";

        /// <summary>
        /// Later additions to this group only need a public constant to be included in Keys.
        /// </summary>
        public const string RechargeAdjust = "RechargeAdjust";
    }
}
