using DALLALIN.RMS.BusinessLogicCommon.Enums;
using DALLALIN.RMS.Common;

namespace DALLALIN.RMS.BusinessLogicCommon.Common;

/// <summary>
/// 菜品金额取整（退菜的负数金额取整方向对称）
/// </summary>
public static class DishAmountRound
{
    /// <summary>
    /// 按小额处理方式取整；KEEP_ORIGINAL_PRISION 及未知方式到分
    /// </summary>
    public static decimal Round(decimal amount, WeightDishRoundRule roundRule) => roundRule switch
    {
        WeightDishRoundRule.ROUND_DOWN_TO_JIAO => amount.ToFixed(1),
        WeightDishRoundRule.ROUND_TO_JIAO => Math.Round(amount, 1, MidpointRounding.AwayFromZero),
        WeightDishRoundRule.ROUND_DOWN_TO_YUAN => amount.ToFixed(0),
        WeightDishRoundRule.ROUND_TO_YUAN => Math.Round(amount, 0, MidpointRounding.AwayFromZero),
        _ => Cents(amount)
    };

    /// <summary>
    /// 四舍五入到分
    /// </summary>
    public static decimal Cents(decimal amount) => Math.Round(amount, 2, MidpointRounding.AwayFromZero);
}
