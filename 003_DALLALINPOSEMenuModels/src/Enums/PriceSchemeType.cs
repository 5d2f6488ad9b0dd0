namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 价格方案类型
    /// </summary>
    public enum PriceSchemeType
    {
        /// <summary>
        /// 销售价
        /// </summary>
        Sale = 1,
        /// <summary>
        /// 特价
        /// </summary>
        SpecialPrice,
        /// <summary>
        /// 会员价
        /// </summary>
        Member,
        /// <summary>
        /// 折扣
        /// </summary>
        Discount
    }
}
