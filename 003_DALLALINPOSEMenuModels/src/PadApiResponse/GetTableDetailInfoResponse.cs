using System.Collections.Generic;

using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.ViewModels;

namespace DALLALIN.POS.EMenu.Models.PadApiResponse
{
    /// <summary>
    /// 获取台桌明细响应
    /// </summary>
    public class GetTableDetailInfoResponse
    {
        /// <summary>
        /// 订单
        /// </summary>

        public DiningOrderInfo Order { get; set; }

        /// <summary>
        /// 菜品
        /// </summary>
        public List<OrderDishViewModel> Dishes { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal DiscountMoney { get; set; }

        /// <summary>
        /// 账单明细
        /// </summary>

        public decimal SummaryAmount { get; set; }

        /// <summary>
        /// 总额
        /// </summary>
        public decimal TotalAmount { get; set; }


        /// <summary>
        /// Timers attached to the dining order.
        /// </summary>
        public List<DiningOrderTimerInfo> OrderTimers { get; set; }
    }
}
