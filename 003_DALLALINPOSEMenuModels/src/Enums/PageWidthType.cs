using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 页宽类型
    /// </summary>
    public enum PageWidthType
    {
        /// <summary>
        /// 58mm
        /// </summary>
        [EnumDescription("58mm")]
        Width58 = 1,
        /// <summary>
        /// 76mm
        /// </summary>
        [EnumDescription("76mm")]
        Width76,
        /// <summary>
        /// 80mm
        /// </summary>
        [EnumDescription("80mm")]
        Width80,
        /// <summary>
        /// 40*30
        /// </summary>
        [EnumDescription("40*30")]
        Width4030 = 6,
        /// <summary>
        /// 35*25
        /// </summary>
        [EnumDescription("35*25")]
        Width3525,
        /// <summary>
        /// 35*45
        /// </summary>
        [EnumDescription("35*45")]
        Width3545,
        /// <summary>
        /// 35*58
        /// </summary>
        [EnumDescription("35*58")]
        Width3558,
        /// <summary>
        /// 45*25
        /// </summary>
        [EnumDescription("45*25")]
        Width4525,
        /// <summary>
        /// 60*37
        /// </summary>
        [EnumDescription("60*37")]
        Width6037
    }
}
