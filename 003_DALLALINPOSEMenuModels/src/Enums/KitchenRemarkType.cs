using DALLALIN.RMS.Common;

using System;


namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 厨房备注类型
    /// </summary>
    [Flags]
    public enum KitchenRemarkType
    {
        /// <summary>
        /// Zero means no remark. The other values are single bits that can be combined, for example
        /// QuickDish | Called gives 5. Test each one with a bit mask rather than by equality.
        /// </summary>
        None = 0,
        /// <summary>
        /// 已催菜
        /// </summary>
        [EnumDescription("已催菜")]
        QuickDish = 1,
        /// <summary>
        /// 已起菜
        /// </summary>
        [EnumDescription("已起菜")]
        TakeOut = 2,
        /// <summary>
        /// 已叫起
        /// </summary>
        [EnumDescription("已叫起")]
        Called = 4,
        /// <summary>
        /// 加急催菜
        /// </summary>
        [EnumDescription("加急催菜")]
        UrgentQuickDish = 8
    }
}
