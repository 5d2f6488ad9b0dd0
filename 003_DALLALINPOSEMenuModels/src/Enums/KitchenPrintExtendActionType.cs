using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 厨打扩展动作类型
    /// </summary>
    public enum KitchenPrintExtendActionType
    {
        /// <summary>
        /// 禁打
        /// </summary>
        [EnumDescription("禁打")]
        Forbid = 1,
        /// <summary>
        /// 转打
        /// </summary>
        [EnumDescription("转打")]
        MoveOut = 2,
        /// <summary>
        /// 多打
        /// </summary>
        [EnumDescription("多打")]
        ExtraAdd = 3
    }
}
