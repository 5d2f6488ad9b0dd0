using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 打印字体大小
    /// </summary>
    public enum FontSizeType
    {
        /// <summary>
        /// 普通
        /// </summary>
        [EnumDescription("普通")]
        Normal = 1,
        /// <summary>
        /// 双倍高
        /// </summary>
        [EnumDescription("双倍高")]
        DoubleHeight,
        /// <summary>
        /// 双倍宽
        /// </summary>
        [EnumDescription("双倍宽")]
        DoubleWidth,
        /// <summary>
        /// 双倍高宽
        /// </summary>
        [EnumDescription("双倍高宽")]
        DoubleHeightWidth,
        /// <summary>
        /// 三倍高
        /// </summary>
        [EnumDescription("三倍高")]
        ThreeHeight,
        /// <summary>
        /// 三倍宽
        /// </summary>
        [EnumDescription("三倍宽")]
        ThreeWidth,
        /// <summary>
        /// 三倍高宽
        /// </summary>
        [EnumDescription("三倍高宽")]
        ThreeHeightWidth,
        /// <summary>
        /// 四倍高宽
        /// </summary>
        [EnumDescription("四倍高宽")]
        FourHeightWidth = 20,
    }
}
