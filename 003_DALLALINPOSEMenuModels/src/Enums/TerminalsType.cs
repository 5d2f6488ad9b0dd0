using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 终端类型
    /// </summary>
    public enum TerminalsType
    {
        /// <summary>
        /// 其他
        /// </summary>
        [EnumDescription("其他")]
        Other = 0,
        /// <summary>
        /// PC
        /// </summary>
        [EnumDescription("PC")]
        POS = 1,
        /// <summary>
        /// PAD
        /// </summary>
        [EnumDescription("PAD")]
        PAD = 2,
        /// <summary>
        /// 移动POS
        /// </summary>
        [EnumDescription("移动POS")]
        MPOS = 3,
        /// <summary>
        /// 传统点菜宝
        /// </summary>
        [EnumDescription("传统点菜宝")]
        DCB = 4,
        /// <summary>
        /// android PAD
        /// </summary>
        [EnumDescription("android PAD")]
        AndroidPAD = 5,
        /// <summary>
        /// IOS PAD
        /// </summary>
        [EnumDescription("IOS PAD")]
        IOSPAD = 6,
    }
}
