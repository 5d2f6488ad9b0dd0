namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 重印类型
    /// </summary>
    public enum RePrintType
    {
        /// <summary>
        /// 重印
        /// </summary>
        None = 0,
        /// <summary>
        /// 补印
        /// </summary>
        PrintAgain = 1,
        /// <summary>
        /// 自动重印
        /// </summary>
        AutoReprint = 2,
        /// <summary>
        /// 强制打印类型
        /// </summary>
        Reprint = 3,
        /// <summary>
        /// 反结账类型
        /// </summary>
        BackPrint = 4
    }
}
