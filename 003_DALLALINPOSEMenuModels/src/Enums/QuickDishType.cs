namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 催菜类型
    /// </summary>
    public enum QuickDishType
    {
        /// <summary>
        /// 普通
        /// </summary>
        Normal = 1,
        /// <summary>
        /// 加急
        /// </summary>
        Urgent
    }
}
