namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// Levels run from 1 to 4, each including the operations of the one below it. There is no zero
    /// member.
    /// </summary>
    public enum WaiterType
    {
        /// <summary>
        /// 没有开台操作
        /// </summary>
        None = 1,
        /// <summary>
        /// 只有开台操作
        /// </summary>
        Table = 2,
        /// <summary>
        /// 有开台和下单操作
        /// </summary>
        Order = 3,
        /// <summary>
        /// 有开台下单和下菜操作
        /// </summary>
        Dish = 4
    }
}
