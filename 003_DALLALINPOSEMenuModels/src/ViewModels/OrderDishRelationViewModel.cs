/*
 * Groups a flat list of order-dish rows into top-level dishes, each paired with its package or
 * multi-spec child rows, using the DishProperty-based filters from OrderDishExtend.
 */
using System;
using System.Collections.Generic;
using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class OrderDishRelationViewModel
    {
        public OrderDishViewModel Dish { get; set; }

        public List<OrderDishViewModel> SubDishes { get; set; }

        public OrderDishRelationViewModel RelationDish { get; set; }

        /// <summary>
        /// 将订单菜品列表转换为菜品关系列表
        /// </summary>
        /// <param name="dishes"></param>
        /// <returns></returns>
        public static List<OrderDishRelationViewModel> ConvertToOrderDishRelation(List<OrderDishViewModel> dishes)
        {
            // A null input gives null, while an empty list gives an empty result.
            if (dishes == null) return null;
            var list = new List<OrderDishRelationViewModel>();
            var ids = new List<long>();
            foreach (var dish in dishes)
            {
                // Only rows with BelongOrderDishId <= 0 start a group, and ids collects the child
                // IDs claimed by earlier groups so they are skipped. Example: A (id 1, package
                // main), B (id 2, child of 1) and C (id 3, normal) give two entries: A with
                // SubDishes [B], and C with an empty SubDishes.
                if (!ids.Contains(dish.OrderDishId) && dish.BelongOrderDishId <= 0)
                {
                    var relation = CreateOrderDishRelations(dishes, ids, dish);
                    if (relation.Dish != null)
                        list.Add(relation);
                }
            }
            return list;
        }

        private static OrderDishRelationViewModel CreateOrderDishRelations(List<OrderDishViewModel> dishes, List<long> listIds, OrderDishViewModel info)
        {
            OrderDishRelationViewModel model = new OrderDishRelationViewModel();
            if (info.IsMainPackage || info.IsMultiMain)
            {
                model.Dish = info.DeepCloneByEmit();
                model.SubDishes = new List<OrderDishViewModel>();

                var subInfo = new List<OrderDishViewModel>();


                if (info.IsMainPackage)
                {
                    // Both child lookups exclude package-box rows, so those never appear in
                    // SubDishes.
                    subInfo = dishes.GetPackageChildDishes(info.OrderDishId);
                }
                else
                {
                    subInfo = dishes.GetMultiDishChildDishes(info.OrderDishId);
                }
                model.SubDishes = subInfo.DeepCloneByEmit();
                // Only the child IDs are recorded in listIds; the main dish's own ID is not added.
                subInfo.ForEach(o =>
                {
                    listIds.Add(o.OrderDishId);
                });
                return model;
            }
            model.Dish = info.DeepCloneByEmit();
            model.SubDishes = new List<OrderDishViewModel>();
            return model;
        }



    }
}
