/*
 * Turns one ConsumptionInfo into twelve labelled amount lines when the object is built, then
 * serves two display views of those lines. Each line has two ranks. AmountSort decides which lines
 * are kept when space is short, and DisplaySort decides the order they are shown in. Both getters
 * keep the nonzero visible lines, pad with fixed fallback lines, reorder by DisplaySort and return
 * prefixed clones, so reading them does not alter the stored lines. Amounts are copied as decimals
 * at construction, so later edits to the ConsumptionInfo do not reach the lines.
 */
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.RMS.Common;
namespace DALLALIN.POS.EMenu.Models.ViewModels;

public class ConsumptionAmountShow
{
    private ConsumptionInfo _consumption;

    /// <summary>
    /// AmountSort runs from 1 to 12 across these lines with no repeats, so each Find by AmountSort
    /// below matches exactly one line.
    /// </summary>
    private List<AmountShowInfo> listAmounts = new List<AmountShowInfo>();

    public ConsumptionAmountShow(ConsumptionInfo consumption)
    {
        _consumption = consumption;
        CreateAmountItems();
    }

    private void CreateAmountItems()
    {
        // Hidden when PreferentialAmount is zero, but padding in the getters can still add it back
        // as AmountSort 12.
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.DishOrgSaleAmount,
            LabelName = "原金额:",
            AmountSort = 12,
            DisplaySort = 1,
            Visible = _consumption.PreferentialAmount != 0m
        });
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.SpecialPreferentialAmount,
            LabelName = "特价优惠金额:",
            AmountSort = 6,
            DisplaySort = 2,
            LabelPrefix = "(-)"
        });
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.MemberPreferentialAmount,
            LabelName = "会员价优惠金额:",
            AmountSort = 7,
            DisplaySort = 3,
            LabelPrefix = "(-)"
        });
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.OtherPreferentialAmount,
            LabelName = "其它优惠金额:",
            AmountSort = 8,
            DisplaySort = 4,
            LabelPrefix = "(-)"
        });
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.DiscountAmount,
            LabelName = "折扣金额:",
            AmountSort = 3,
            DisplaySort = 5,
            LabelPrefix = "(-)"
        });
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.PresentAmount,
            LabelName = "赠送金额:",
            AmountSort = 4,
            DisplaySort = 6,
            LabelPrefix = "(-)"
        });
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.DishSaleAmount,
            LabelName = "商品金额:",
            AmountSort = 11,
            DisplaySort = 7
        });
        // AmountSuffix is set only when IsFreeServiceFee equals 1. The amount line itself is kept
        // either way.
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.SourceServiceFee,
            LabelName = "服务费:",
            DisplaySort = 8,
            AmountSort = 1,
            AmountSuffix = _consumption.IsFreeServiceFee == 1 ? "(免)" : string.Empty,
            LabelPrefix = "(+)"
        });
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.SourceFillMinimumCharge,
            LabelName = "补最低消费:",
            DisplaySort = 9,
            AmountSort = 2,
            AmountSuffix = _consumption.IsFreeMinCharge == 1 ? "(免)" : string.Empty,
            LabelPrefix = "(+)"
        });
        // Visible only if the minimum-charge fill or the service fee is nonzero. Padding never
        // adds AmountSort 10.
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.ConsumptionAmount,
            LabelName = "订单金额:",
            AmountSort = 10,
            DisplaySort = 10,
            Visible = !(_consumption.SourceFillMinimumCharge == 0m && _consumption.SourceServiceFee == 0m)
        });
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.SmallAmount,
            LabelName = "舍入金额:",
            AmountSort = 9,
            DisplaySort = 11,
            LabelPrefix = "(+)"
        });
        listAmounts.Add(new AmountShowInfo
        {
            Amount = _consumption.ManualCutMoney,
            LabelName = "减免金额:",
            AmountSort = 5,
            DisplaySort = 12,
            LabelPrefix = "(-)"
        });
    }

    /// <summary>
    /// Returns at most five lines. Example: if only the service fee (AmountSort 1), order amount
    /// (10) and goods amount (11) are nonzero, that gives three lines. Padding then adds discount
    /// (3) and present (4) to reach five. Sorting by DisplaySort yields discount, present, goods,
    /// service fee and order amount.
    /// </summary>
    public List<AmountShowInfo> SettleAmountItems
    {
        get
        {
            // The lower AmountSort wins the cap. If all twelve lines are nonzero and visible,
            // AmountSort 1 to 5 are the ones kept.
            List<AmountShowInfo> list = listAmounts.FindAll(o => o.Amount != 0m && o.Visible).OrderBy(o => o.AmountSort).ToList();
            if (list.Count > 5)
            {
                list = list.Take(5).ToList();
            }

            // Padding runs in the order AmountSort 3, 4, 9, 12, 11 until five lines are held. Find
            // ignores Amount and Visible, so zero or hidden lines can be added. When the cap above
            // applied, the list already holds five lines and no padding happens.
            if (list.Count < 5 && !list.Exists(o => o.AmountSort == 3))
            {
                list.Add(listAmounts.Find(o => o.AmountSort == 3));
            }

            if (list.Count < 5 && !list.Exists(o => o.AmountSort == 4))
            {
                list.Add(listAmounts.Find(o => o.AmountSort == 4));
            }

            if (list.Count < 5 && !list.Exists(o => o.AmountSort == 9))
            {
                list.Add(listAmounts.Find(o => o.AmountSort == 9));
            }

            if (list.Count < 5 && !list.Exists(o => o.AmountSort == 12))
            {
                list.Add(listAmounts.Find(o => o.AmountSort == 12));
            }

            if (list.Count < 5 && !list.Exists(o => o.AmountSort == 11))
            {
                list.Add(listAmounts.Find(o => o.AmountSort == 11));
            }

            // The list is re-sorted by DisplaySort after padding, so the on-screen order does not
            // depend on which rule picked a line. Copies are prefixed, so the stored lines keep
            // their labels and each read shows the same.
            list = list.OrderBy(o => o.DisplaySort).Take(5).Select(o => o.DeepCloneByEmit()).ToList();
            list.ForEach(o =>
            {
                if (o.ShowLabelPrefix)
                {
                    o.LabelName = o.LabelPrefix + o.LabelName;
                }
            });
            return list;
        }
    }

    /// <summary>
    /// Makes the same selection without the five-line cap. It returns up to twelve lines when many
    /// are nonzero, and just the five padding lines when none are.
    /// </summary>
    public List<AmountShowInfo> FindOrderAmountItems
    {
        get
        {
            List<AmountShowInfo> list = listAmounts.FindAll(o => o.Amount != 0m && o.Visible).OrderBy(o => o.AmountSort).ToList();
            if (list.Count < 5 && !list.Exists(o => o.AmountSort == 3))
            {
                list.Add(listAmounts.Find(o => o.AmountSort == 3));
            }

            if (list.Count < 5 && !list.Exists(o => o.AmountSort == 4))
            {
                list.Add(listAmounts.Find(o => o.AmountSort == 4));
            }

            if (list.Count < 5 && !list.Exists(o => o.AmountSort == 9))
            {
                list.Add(listAmounts.Find(o => o.AmountSort == 9));
            }

            if (list.Count < 5 && !list.Exists(o => o.AmountSort == 12))
            {
                list.Add(listAmounts.Find(o => o.AmountSort == 12));
            }

            if (list.Count < 5 && !list.Exists(o => o.AmountSort == 11))
            {
                list.Add(listAmounts.Find(o => o.AmountSort == 11));
            }

            list = list.OrderBy(o => o.DisplaySort).Select(o => o.DeepCloneByEmit()).ToList();
            list.ForEach(o =>
            {
                if (o.ShowLabelPrefix)
                {
                    // The colon removal sits inside the ShowLabelPrefix check, so a line with
                    // ShowLabelPrefix false keeps its colon.
                    o.LabelName = o.LabelPrefix + o.LabelName.Replace(":", "");
                }
            });
            return list;
        }
    }
}
public class AmountShowInfo
{
    public string LabelName { get; set; }

    public decimal Amount { get; set; }

    public int DisplaySort { get; set; }

    public int AmountSort { get; set; }

    public bool Visible { get; set; }

    public string AmountSuffix { get; set; }

    public string LabelPrefix { get; set; }

    public bool ShowLabelPrefix { get; set; }

    /// <summary>
    /// A new line starts visible and prefix-enabled, with an empty prefix and suffix, so
    /// concatenating LabelPrefix never meets null.
    /// </summary>
    public AmountShowInfo()
    {
        Visible = true;
        AmountSuffix = string.Empty;
        LabelPrefix = string.Empty;
        ShowLabelPrefix = true;
    }
}
