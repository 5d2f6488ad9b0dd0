namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// Starts at 1, so default(LoadROMDataType) is 0 and matches none of these values.
    /// </summary>
    public enum LoadROMDataType
    {
        /// <summary>
        /// 设置成功，加载数据ok
        /// </summary>
        FromROM = 1,
        /// <summary>
        /// 设置成功，但加载数据时出错
        /// </summary>
        FromEmpty,
        /// <summary>
        /// 设置失败，加载缓存数据
        /// </summary>
        FromCache
    }
}
