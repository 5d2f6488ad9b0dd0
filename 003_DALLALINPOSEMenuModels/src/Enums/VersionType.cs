namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 版本类型 0：套餐版 1：基础版 2：高级版
    /// </summary>
    public enum VersionType
    {
        /// <summary>
        /// 套餐版 0
        /// </summary>
        None = 0,
        /// <summary>
        /// 基础版 1
        /// </summary>
        Base = 1,
        /// <summary>
        /// 高级版 2
        /// </summary>
        Senior = 2,
        /// <summary>
        /// 标准版（同 Base）
        /// </summary>
        Standard = Base

    }
}
