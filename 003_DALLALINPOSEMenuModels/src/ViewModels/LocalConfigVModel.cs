/*
 * Holds the device-local settings of the ordering client: search and cart behaviour, bill printer
 * addresses, print padding, self-service options, page layout sizes and default menus for customer
 * and waiter modes. Several members have initialisers, so a new instance starts with paging on at
 * 5 rows by 6 columns, 3 dish columns, menu open mode 1 and an after-order return choice of 1. The
 * only logic picks a menu id: GetSeniorMenuId and GetNormalMenuId choose the customer or waiter
 * settings by the flag passed in and hand off to private helpers.
 */
using DALLALIN.POS.EMenu.Models.Enums;
using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class LocalConfigVModel
    {
        /// <summary>
        /// 精确搜索菜品
        /// </summary>
        public bool OrderDishExactSearch { get; set; }

        /// <summary>
        /// 菜品搜索结果长驻
        /// </summary>
        public bool SeachKeepResult { get; set; }

        /// <summary>
        /// 购物车默认展开
        /// </summary>
        public bool CookingAllwaysShow { get; set; }

        /// <summary>
        /// 显示菜品大图
        /// </summary>
        public bool IsShowDishPic { get; set; }

        /// <summary>
        /// 桌单打印信息
        /// </summary>
        public long TableBillId { get; set; }
        /// <summary>
        /// Printer address and port are both stored as strings; nothing in this model validates or
        /// parses them.
        /// </summary>
        public string TableBillPrinterIp { get; set; }

        public string TableBillPrinterPort { get; set; }

        /// <summary>
        /// 收款打印信息
        /// </summary>
        public long CashBillId { get; set; }
        public long PreBillId { get; set; }
        public string CashBillPrinterIp { get; set; }
        public string CashBillPrinterPort { get; set; }

        /// <summary>
        /// 打印头空行数
        /// </summary>
        public int PrintHeaderLines { get; set; }
        /// <summary>
        /// 打印尾空行数
        /// </summary>
        public int PrintFooterLines { get; set; }
        public int ConnectionType
        {
            get;
            set;
        }
        public string ShopInfo
        {
            get;
            set;
        }

        /// <summary>
        /// MyTag 设置点菜者是否需要授权
        /// </summary>
        public bool CustomOrderDishAuthorize { get; set; }

        /// <summary>
        /// Mytag 授权成功返回首页
        /// </summary>
        public bool CustomOrderAuthorizeReturnIndex { get; set; } = false;

        /// <summary>
        /// Mytag 自助允许等叫
        /// </summary>
        public bool CustomShopcarAllowSetWaitCall { get; set; }

        /// <summary>
        /// MyTag 自助 - 是否需要等叫
        /// </summary>
        public int CustomShopcarSetCookingType { get; set; }

        /// <summary>
        /// MyTag 自助 - 是否隐藏支付二维码
        /// </summary>
        public bool CustomHideQrPay
        {
            get; set;
        }

        /// <summary>
        /// MyTag 自助 - 是否允许切换台桌
        /// </summary>
        public bool AllowOrderSwithTable
        {
            get;
            set;
        }

        /// <summary>
        ///顾客自主点菜界面默认菜谱
        /// </summary>
        public long OrderDishSelectedMenuIdForCustomer { get; set; }

        /// <summary>
        ///服务员点菜界面默认菜谱
        /// </summary>
        public long OrderDishSelectedMenuIdForWaiter { get; set; }

        /// <summary>
        /// 隐藏总计信息
        /// </summary>
        public bool CustomHideOrderToatalAmount { get; set; }

        /// <summary>
        /// 顾客需要授权(添加操作员)
        /// </summary>
        public bool AuthorizerCanUseOtherStaff { get; set; } = false;

        /// <summary>
        /// 首页模式(顾客或者服务员)
        /// </summary>
        public IndexPageModeType IndexPageMode { get; set; }
        /// <summary>
        ///是否显示菜品(tab切分页展示)
        /// </summary>
        public bool ShowProdouctsForPage { get; set; } = true;
        /// <summary>
        ///页容量 - 行
        /// </summary>
        public int ShowProdouctsForPageRows { get; set; } = 5;
        /// <summary>
        ///页容量 - 列
        /// </summary>
        public int ShowProdouctsForPageColums { get; set; } = 6;
        /// <summary>
        /// 类别菜品浏览模式
        /// </summary>
        public int OrderDishCategoryShowMode { get; set; } = 1;
        /// <summary>
        ///菜品名字字体大小
        /// </summary>
        public int OrderDishFontSize { get; set; } = 1;
        /// <summary>
        /// 菜品每行展示大小
        /// </summary>
        public int OrderDishColumns { get; set; } = 3;
        /// <summary>
        ///服务员点餐后返回到首页
        /// </summary>
        public bool WaiterOrderReturnIndex { get; set; } = true;


        /// <summary>
        /// 高级菜谱打开方式
        /// </summary>
        public int OrderDishSelectedModeForCustomer { get; set; } = 1;

        /// <summary>
        /// 高级菜谱打开方式
        /// </summary>
        public int OrderDishSelectedModeForWaiter { get; set; } = 1;

        /// <summary>
        /// 点菜后返回 - 1:返回菜谱 2:返回购物车 3:全不返会
        /// </summary>
        public int CustomAfterOrderReturnPage { get; set; } = 1;

        /// <summary>
        /// 注销（多用户登录切换）
        /// </summary>
        public bool CustomOrderLogout { get; set; } = false;

        /// <summary>
        /// 顾客首页轮播图片列表(地址;地址)
        /// </summary>
        public List<string> CustomerIndexPageConverImages { get; set; }

        public bool CustomHideScanPay { get; set; }

        /// <summary>
        /// 购物车按小分类分组展示
        /// </summary>
        public bool ShopCarGroupBySmallType { get; set; }

        /// <summary>
        /// MyTag 自助 - 点菜方式(选规格方式)
        /// </summary>
        public bool CustomOrderDishAllowAllCooking { get; set; }

        /// <summary>
        /// 扫码点餐菜品字体大小
        /// </summary>
        public int NormalMenuFontSize { get; set; }

        /// <summary>
        /// 使用后厨平板点单
        /// </summary>
        public bool UsedForTvMenu { get; set; }

        /// <summary>
        /// 后厨系统点单令牌方案
        /// </summary>
        public string SelectedTvMenuProjectId { get; set; }

        #region 获取切换的菜单
        /// <summary>
        /// Returns the waiter's selected menu id only when the waiter open mode is 2 and that id is
        /// positive; any other mode, including the default 1, or an id of 0 or below gives 0.
        /// Example: mode 2 with id 15 gives 15, mode 1 with id 15 gives 0.
        /// </summary>
        private long GetSeniorMenuIdForWaiter()
        {
            if (OrderDishSelectedModeForWaiter == 2)
            {
                if (OrderDishSelectedMenuIdForWaiter > 0)
                {
                    return OrderDishSelectedMenuIdForWaiter;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same rule as the waiter version but on the customer mode and customer menu id, so the
        /// two modes never read each other's settings.
        /// </summary>
        private long GetSeniorMenuIdForCustomer()
        {
            if (OrderDishSelectedModeForCustomer == 2)
            {
                if (OrderDishSelectedMenuIdForCustomer > 0)
                {
                    return OrderDishSelectedMenuIdForCustomer;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the stored waiter menu id whatever the open mode is, so an unset value comes
        /// back as 0.
        /// </summary>
        private long GetNormalMenuIdForWaiter()
        {
            return OrderDishSelectedMenuIdForWaiter;
        }
        /// <summary>
        /// Customer counterpart of the plain lookup, also ignoring the open mode.
        /// </summary>
        private long GetNormalMenuIdForCustomer()
        {
            return OrderDishSelectedMenuIdForCustomer;
        }

        /// <summary>
        /// A false flag selects the customer settings and true the waiter settings; with both open
        /// modes at their default 1 the result is 0 whatever menu ids are stored.
        /// </summary>
        public long GetSeniorMenuId(bool isWaiterMode)
        {
            if (!isWaiterMode)
            {
                return GetSeniorMenuIdForCustomer();
            }
            else
            {
                return GetSeniorMenuIdForWaiter();
            }
        }

        /// <summary>
        /// Returns the stored menu id for the chosen mode with no mode or range check, so with
        /// waiter id 15 and mode 1 this gives 15 while GetSeniorMenuId gives 0.
        /// </summary>
        public long GetNormalMenuId(bool isWaiterMode)
        {
            if (!isWaiterMode)
            {
                return GetNormalMenuIdForCustomer();
            }
            else
            {
                return GetNormalMenuIdForWaiter();
            }
        }
        #endregion
    }
}
