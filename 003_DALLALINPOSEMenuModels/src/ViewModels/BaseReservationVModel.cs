/*
 * Data shapes for reservations: a reservation aggregate with an online order, booking info, tables
 * and a deposit; a deposit request; a booking-to-dine-in result; a permission-check result; and a
 * pad action result. Only the reservation aggregate has logic: its constructor fills the
 * collections and tags the order as coming from POS.
 */
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class BaseReservationVModel
    {
        public List<OrderDishViewModel> Dishes { get; set; }
        public OlOnlineOrderInfo Order { get; set; }
        public OlBookInfo BookInfo { get; set; }
        public List<OlBookTableInfo> Tables { get; set; }
        public List<OlBookTableInfo> EditTables { get; set; }
        public OlBookDepositInfo BookAmountInfo { get; set; }
        public PaymentPatternInfo BookAmountPayment { get; set; }

        public bool IsNeedSelectTableForBookToOrder { get; set; }
        /// <summary>
        /// Creates every member except BookAmountPayment, so callers can add dishes or tables
        /// straight away; BookAmountPayment stays null until it is assigned.
        /// </summary>
        public BaseReservationVModel()
        {
            Dishes = new List<OrderDishViewModel>();
            Order = new OlOnlineOrderInfo();
            BookInfo = new OlBookInfo();
            Tables = new List<OlBookTableInfo>();
            BookAmountInfo = new OlBookDepositInfo();
            EditTables = new List<OlBookTableInfo>();
            
            // This must run after Order is created above; it stores the enum as its int, so every
            // order built this way starts tagged as POS.
            Order.OrderPlatform = (int)OrderPlatform.POS;
        }
    }

    /// <summary>
    /// Pairs an online order id with a deposit amount and its order source.
    /// </summary>
    public class BookDepositViewModel
    {
        public int OlOrderId { set; get; }

        public decimal Deposit { set; get; }
        public OnlineOrderSourceType Source { set; get; }
    }


    /// <summary>
    /// 预定订单转堂食订单结果
    /// </summary>
    public class BookToOrderResultVModel
    {
        /// <summary>
        /// 堂食订单列表模型
        /// </summary>
        public List<DiningOrderInfo> Orders { get; set; }

        /// <summary>
        /// 菜品数据
        /// </summary>
        public InitDishViewModel DishData { get; set; }
    }
    /// <summary>
    /// 权限校验结果
    /// </summary>
    public class CheckUserRightResultDTO
    {
        /// <summary>
        /// 是否有权限
        /// </summary>
        public bool flag { get; set; } = false;
        /// <summary>
        /// 返回结果信息（可以是成功信息或失败信息）
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 返回的权限List
        /// </summary>
        public List<long> Results {  get; set; }
    }

    /// <summary>
    /// A plain container; the field names stay lower-case as declared.
    /// </summary>
    public class CloudPosPadActionResult
    {
        /// <summary>
        /// 数据是否压缩
        /// </summary>
        public bool compressed { get; set; }
        /// <summary>
        /// 实际结果
        /// </summary>
        public string data { get; set; }
        /// <summary>
        /// 状态编码。0默认，1成功，2失败，3当前请求不支持某功能
        /// </summary>
        public int status { get; set; }
        public string requestId { get; set; }
    }
}
