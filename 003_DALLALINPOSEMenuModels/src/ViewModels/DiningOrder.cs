/*
 * Serializable aggregate of one dining order: its order record, its table and its dish list, plus
 * totals derived from the dishes. The derived values read the filtered Dishes view, which holds
 * only dishes with StatusCode 1.
 */
using Newtonsoft.Json;
using DALLALIN.POS.EMenu.Models.DataModels;
namespace DALLALIN.POS.EMenu.Models.ViewModels;

[Serializable]
public class DiningOrder
{
    private List<OrderDishViewModel> _dishes = new List<OrderDishViewModel>();

    public DiningOrderInfo Order { get; set; }

    public DiningTableViewModel Table { get; set; }

    public string TimeChargeOfferId { get; set; }

    [JsonIgnore]
    public List<OrderDishViewModel> NotExistsPackageSubDishes => Dishes.FindAll(o => !o.IsPackageDishChild);

    public decimal OtherDishPreferentialAmount => NotExistsPackageSubDishes.Sum(o => o.OtherPreferentialAmount);

    /// <summary>
    /// Builds a new filtered list on each call. Adding to or removing from that list leaves the
    /// backing list unchanged, but edits to the dish objects do reach it. A null backing list
    /// yields an empty list.
    /// </summary>
    public List<OrderDishViewModel> Dishes
    {
        get
        {
            if (_dishes == null)
            {
                return new List<OrderDishViewModel>();
            }

            return _dishes.FindAll(o => o.StatusCode == 1);
        }
        set
        {
            _dishes = value;
        }
    }

    /// <summary>
    /// Unlike Dishes, this returns the backing list itself, unfiltered, and it can be null. Both
    /// setters replace the same field.
    /// </summary>
    public List<OrderDishViewModel> AllDishes
    {
        get
        {
            return _dishes;
        }
        set
        {
            _dishes = value;
        }
    }

    public decimal ServiceFee { get; set; }

    public decimal LastServiceFee { get; set; }

    /// <summary>
    /// 最低消费额
    /// </summary>
    public decimal MinimumCharge { get; set; }

    /// <summary>
    /// 已消费金额
    /// </summary>
    public decimal MinimumChargeOffsetAmount { get; set; }

    /// <summary>
    /// 补齐最低消费
    /// </summary>
    public decimal MinimumChargeOfFill { get; set; }

    public decimal LastMinimumChargeOfFill { get; set; }

    /// <summary>
    /// Needs Order to be set. Example: active non-child dishes of 30 and 20, plus a fill of 10 and
    /// a fee of 5, give 65.
    /// </summary>
    public decimal TotalConsumptionAmount => Dishes.FindAll(o => !o.IsPackageDishChild).Sum(o => o.DishOrgSaleAmount) + Order.SourceFillMinimumCharge + Order.SourceServiceFee;

    public decimal DiscountAmount => Dishes.FindAll(o => o.StatusCode == 1 && !o.IsPackageDishChild).Sum(o => o.DiscountAmount);

    public List<DiningOrderTimerInfo> OrderTimers { get; set; } = new List<DiningOrderTimerInfo>();

    public decimal BookAmount { get; set; }

    public int BookOrderId { get; set; }

    public decimal DishCount
    {
        get
        {
            if (Dishes == null)
            {
                return 0.00m;
            }

            // Main package lines are skipped while their child lines are counted, so a package
            // counts by its contents.
            return Dishes.Sum(o => !o.IsMainPackage ? o.DishNum : 0m);
        }
    }

    public void AddDishes(List<OrderDishViewModel> dishes)
    {
        _dishes.AddRange(dishes);
    }

    /// <summary>
    /// Works on the backing list, so dishes of any status without IsDoneOrder are removed.
    /// </summary>
    public void RemoveNotDoneDish()
    {
        _dishes.RemoveAll(o => !o.IsDoneOrder);
    }
}
