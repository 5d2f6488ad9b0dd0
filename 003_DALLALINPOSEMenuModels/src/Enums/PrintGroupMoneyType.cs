/*
 * Chooses which money total a print group shows; values start at 1, so 0 matches none.
 */
using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 打印分组的金额类型
    /// </summary>
    public enum PrintGroupMoneyType
    {
        [EnumDescription("商品金额")]
        SumMoney = 1,
        [EnumDescription("折后金额")]
        SumAterDiscountMoney = 2,
        [EnumDescription("原价金额")]
        SumBaseMoney = 3
    }
}
