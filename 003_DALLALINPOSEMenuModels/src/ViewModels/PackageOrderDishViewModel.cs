using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// 套餐已选择菜品键对象
    /// </summary>
    [Serializable]
    public class PackageOrderDishViewModel
    {
        /// <summary>
        /// 订单菜品扩展对象
        /// </summary>
        public OrderDishViewModel OrderDishModel { get; set; }

        /// <summary>
        /// 套餐菜是否为必点菜
        /// </summary>
        public bool IsPackageMust { get; set; }

        /// <summary>
        /// 套餐菜是否为分组菜
        /// </summary>
        public bool IsGroupDish { get; set; }

        /// <summary>
        /// 菜品单位
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// 是否允许换菜
        /// </summary>
        public bool CanReplace { get; set; }

        /// <summary>
        /// 菜品对象
        /// </summary>
        public DishInfoView Dish { get; set; }
    }
}
