/*
 * Carries dining configuration settings as plain properties. The switches are ints rather than
 * bools, and the history query bounds are strings, so callers do any parsing.
 */
namespace DALLALIN.POS.EMenu.Models.ViewModels;

public class DiningConfigVModel
{
    public string OftenDiscount { get; set; }

    public int CutChangeRuleType { get; set; }

    public int CutChangeRule { get; set; }

    public int IsAutoCutChange { get; set; }

    public int IsAutoClearTable { get; set; }

    public int IsMarkServingDish { get; set; }

    public int IsFeeInMinCharge { get; set; }

    /// <summary>
    /// 查看历史账单查询开始时间
    /// </summary>
    public string SettlementBeginTime { get; set; }

    /// <summary>
    /// 查看历史账单查询结束时间
    /// </summary>
    public string SettlementEndTime { get; set; }

    /// <summary>
    /// 已叫起菜品不用而退菜并允许折扣设置
    /// </summary>
    public bool CookingNotUseCanRateDiscount { get; set; }
}
