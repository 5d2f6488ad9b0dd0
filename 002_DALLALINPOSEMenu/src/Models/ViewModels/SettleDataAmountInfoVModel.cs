namespace DALLALIN.POS.EMenu.Models.ViewModels;

/// <summary>
/// 发票金额显示
/// </summary>
public class SettleDataAmountInfoVModel
{
    /// <summary>
    /// 名称
    /// </summary>
    public string AmountName { get; set; }

    /// <summary>
    /// 显示发票金额
    /// </summary>
    public string Amount { get; set; }
}
