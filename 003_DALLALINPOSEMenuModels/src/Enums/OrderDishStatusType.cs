namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 点单状态类型
    /// </summary>
    public enum OrderDishStatusType
    {
        /// <summary>
        /// 未点单
        /// </summary>
        Undone = 1,
        /// <summary>
        /// 已点单
        /// </summary>
        Done,
        /// <summary>
        /// 下单中（同 Undone）
        /// </summary>
        Place = Undone
    }
}
