namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// The underlying type is short, so casting to or from int needs an explicit conversion. Values
    /// run from Restaurant 1 to SnackAutoSettle 4.
    /// </summary>
    public enum SettleMode : short
    {
        /// <summary>
        /// 正餐
        /// </summary>
        Restaurant = 1,
        /// <summary>
        /// 快餐堂食
        /// </summary>
        SnackDining,
        /// <summary>
        /// 快餐送菜
        /// </summary>
        SnackSendDish,
        /// <summary>
        /// 快餐自动结账
        /// </summary>
        SnackAutoSettle
    }
}
