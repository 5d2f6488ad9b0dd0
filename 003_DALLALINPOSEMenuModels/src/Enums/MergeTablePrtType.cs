namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 并台打印类型
    /// 1:只打印主台;
    /// 2:打印全部台单;
    /// 3:每个单独打印.
    /// </summary>
    public enum MergeTablePrtType
    {
        /// <summary>
        /// The numbers follow the summary above: 1, 2 and 3 in that order.
        /// </summary>
        PrtMergeTable = 1,
        PrtSingleTable = 2,
        PrtEveryTable = 3
    }
}
