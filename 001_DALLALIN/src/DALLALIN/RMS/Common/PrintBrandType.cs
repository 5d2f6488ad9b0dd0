namespace DALLALIN.RMS.Common
{
    /// <summary>
    /// The explicit values 0 to 6 fix each brand's number, and Normal (0) is the default for an
    /// unset field.
    /// </summary>
    public enum PrintBrandType
    {
        #region 品牌类型
        /// <summary>
        /// 通用
        /// </summary>
        [EnumDescription("通用")]
        Normal = 0,
        /// <summary>
        /// 佳博
        /// </summary>
        [EnumDescription("佳博")]
        JB = 1,
        /// <summary>
        /// 芯烨
        /// </summary>
        [EnumDescription("芯烨")]
        XY = 2,
        /// <summary>
        /// 新北洋XBY
        /// </summary>
        [EnumDescription("新北洋")]
        XBY = 3,
        /// <summary>
        /// 爱普生
        /// </summary>
        [EnumDescription("爱普生")]
        APS = 4,
        /// <summary>
        /// 思普瑞特
        /// </summary>
        [EnumDescription("思普瑞特")]
        SPRT = 5,
        /// <summary>
        /// 容大
        /// </summary>
        [EnumDescription("容大")]
        RD = 6
        #endregion
    }
}
