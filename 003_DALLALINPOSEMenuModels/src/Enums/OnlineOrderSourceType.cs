/*
 * Tags an order's origin as offline or online, each labelled through EnumDescription.
 */
using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    public enum OnlineOrderSourceType
    {
        /// <summary>
        /// Zero default, unset, with no label.
        /// </summary>
        None = 0,
        /// <summary>
        /// 线下
        /// </summary>
        [EnumDescription("线下")]
        OffLine = 1,
        /// <summary>
        /// 线上
        /// </summary>
        [EnumDescription("线上")]
        OnLine = 2,
    }
}
