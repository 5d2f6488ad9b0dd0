/*
 * Ties one order to its table view and its dish view models for settlement; the timer list starts
 * empty rather than null.
 */
using DALLALIN.POS.EMenu.Models.DataModels;

namespace DALLALIN.POS.EMenu.Models.ViewModels;

public class SettleDataOrderVModel
{
    /// <summary>
    /// 订单
    /// </summary>
    public DiningOrderInfo Order { get; set; }

    public DiningTableViewModel Table { get; set; }

    public List<OrderDishViewModel> Dishes { get; set; }
    /// <summary>
    /// 订单计时器
    /// </summary>
    public List<DiningOrderTimerInfo> OrderTimers { get; set; } = new();
}
