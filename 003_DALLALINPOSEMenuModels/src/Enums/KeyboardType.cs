namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 软键盘类型
    /// </summary>
    public enum KeyboardType
    {
        /// <summary>
        /// 中文
        /// </summary>
        中文 = 1,
        /// <summary>
        /// 大写英文
        /// </summary>
        大写英文,
        /// <summary>
        /// 小写英文
        /// </summary>
        小写英文,
        /// <summary>
        /// 数字
        /// </summary>
        数字,
        /// <summary>
        /// 字符
        /// </summary>
        字符
    }
}
