namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// Plain sale-out starts at 1, so 0 is not a valid value. SaleOutWithNum is 2.
    /// </summary>
    public enum DishSaleOutType
    {
        /// <summary>
        /// 普通沽清(无数量)
        /// </summary>
        SaleOut = 1,
        /// <summary>
        /// 带数量的沽清
        /// </summary>
        SaleOutWithNum
    }
}
