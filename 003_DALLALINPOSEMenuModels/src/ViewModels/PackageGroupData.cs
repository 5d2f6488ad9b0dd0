/*
 * Pairs one package group with its selectable dishes and the dishes already chosen from it.
 */
using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class PackageGroupData
    {
        /// <summary>
        /// 构造
        /// </summary>
        public PackageGroupData()
        {
            // Both lists start empty, so a new group has no candidates and no selections instead
            // of null lists.
            DataSouce = new List<PackageOrderDishViewModel>();
            SelectedData = new List<PackageOrderDishViewModel>();
        }

        /// <summary>
        /// 菜品套餐分组点菜键对象
        /// </summary>
        public PackageGroupDishView PackageGroup { get; set; }

        /// <summary>
        /// 套餐分组可点菜品
        /// </summary>
        public List<PackageOrderDishViewModel> DataSouce { get; set; }

        /// <summary>
        /// 已选择菜品
        /// </summary>
        public List<PackageOrderDishViewModel> SelectedData { get; set; }
    }
}
