using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 功能授权
    /// </summary>
    public enum OperationAuthoredType
    {
        /// <summary>
        /// 赠送
        /// </summary>
        [EnumDescription("赠送")]
        Present = 1,
        /// <summary>
        /// 退货
        /// </summary>
        [EnumDescription("退货")]
        Return,
        /// <summary>
        /// 折扣
        /// </summary>
        [EnumDescription("折扣")]
        Discount,
        /// <summary>
        /// 改价
        /// </summary>
        [EnumDescription("改价")]
        ChangePrice,
        /// <summary>
        /// 砍价
        /// </summary>
        [EnumDescription("砍价")]
        CustomerChangePrice
    }
}
