using DALLALIN.RMS.Common;

using System;


namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 厨打类型
    /// </summary>
    public enum KitPrintType
    {
        /// <summary>
        /// 下单
        /// </summary>
        [EnumDescription("下单")]
        CreateDish = 0,
        /// <summary>
        /// 转台
        /// </summary>
        [EnumDescription("转台")]
        ChangeDishTable,
        /// <summary>
        /// 催菜
        /// </summary>
        [EnumDescription("催菜")]
        QuickDish,
        /// <summary>
        /// 退货
        /// </summary>
        [EnumDescription("退货")]
        ReturnDish,
        /// <summary>
        /// 换台
        /// </summary>
        [EnumDescription("换台")]
        SwapTable,
        /// <summary>
        /// 并台
        /// </summary>
        [EnumDescription("并台")]
        [Obsolete("暂时不用，并台现在不打印")]
        MergeTable,
        /// <summary>
        /// 起菜
        /// </summary>
        [EnumDescription("起菜")]
        CallUpOne,
        /// <summary>
        /// 整单起菜
        /// </summary>
        [EnumDescription("整单起菜")]
        CallUpAll,
        /// <summary>
        /// 整单催菜
        /// </summary>
        [EnumDescription("整单催菜")]
        QuickAllDish = 9,
        /// <summary>
        /// 送餐
        /// </summary>
        [EnumDescription("送餐")]
        SendDish = 11,
        /// <summary>
        /// 划单
        /// </summary>
        [EnumDescription("划单")]
        CrossDish
    }
}
