/*
 * Holds the cart of ordered dishes in a static list shared across the app, with totals and
 * per-dish quantity maps recomputed from it on every read. AddDishes turns incoming dishes into
 * new placed entries with fresh ids and relinks set-meal and multi-dish children to their main
 * dish before appending them. RemoveTmepOrderDishData and ClearOrderDataByDish take entries out.
 * UpdateTempOrderDish swaps edited copies in at the same positions. RefreshPrice reprices the list
 * for a member card and table type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.BusinessLogicCommon.Enums;
using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Business
{
    /// <summary>
    /// 用户订单缓存
    /// </summary>
    public static class UserOrderDishDataCache
    {
        /// <summary>
        /// Only ClearOrderData and ClearOrderDataByDish take this lock; the other members read and
        /// change the list without it.
        /// </summary>
        private static readonly object synLocker = new object();

        /// <summary>
        /// 订单商品列表
        /// </summary>
        static List<OrderDishViewModel> _dishes = new List<OrderDishViewModel>();

        /// <summary>
        /// 订单商品列表
        /// </summary>
        public static List<OrderDishViewModel> Dishes
        {
            get
            {
                // Returns the live list itself, so callers that add or remove entries change the
                // cache directly.
                return _dishes;
            }
        }

        /// <summary>
        /// 总商品数量（包含套餐子商品）
        /// </summary>
        public static decimal TotalDishCount
        {
            get
            {
                // Sums every entry's quantity, set-meal children included, so two sets of a meal
                // with one child each count as four.
                return Dishes.Sum(t => t.DishNum);
            }
        }

        /// <summary>
        /// 总金额（不包含套餐子商品）
        /// </summary>
        public static decimal TotalAmount
        {
            get
            {
                // Set-meal children are skipped so each set is counted through its main entry,
                // e.g. a set selling for 30 with two children adds 30.
                return Dishes.Where(t => !t.IsPackageDishChild).Sum(t => t.DishSaleAmount);
            }
        }

        /// <summary>
        /// 商品id=>数量
        /// </summary>
        public static Dictionary<int, decimal> ShopcardDishNumMap
        {
            get
            {
                // PayTea entries are left out, and entries sharing a DishId are summed, e.g. two
                // entries of dish 5 with 1 and 2 give {5: 3}.
                return Dishes.Where(t => t.TeaType != TeaTypeEnums.PayTea).GroupBy(g => g.DishId).ToDictionary(k => k.Key, v => v.Sum(s => s.DishNum));
            }
        }

        /// <summary>
        /// 商品id=>数量各单位Map
        /// </summary>
        public static Dictionary<int, Dictionary<int, decimal>> ShopcardDishUnitNumMap
        {
            get
            {
                // Same grouping, split again by portion, e.g. dish 5 with portion 1 ×2 and portion
                // 2 ×1 gives {5: {1: 2, 2: 1}}.
                return Dishes.Where(t => t.TeaType != TeaTypeEnums.PayTea).GroupBy(g => g.DishId).ToDictionary(k => k.Key, v => v.GroupBy(g => g.DishPortionsId).ToDictionary(k => k.Key, vk => vk.Sum(d => d.DishNum)));
            }
        }

        public static Func<List<OrderDishViewModel>> GetOrderedDishes { get; set; }

        /// <summary>
        /// 刷新订单商品价格
        /// </summary>
        public static void RefreshPrice(MemberCardViewModel card, int tableTypeId)
        {
            if (_dishes.IsNullOrEmpty())
            {
                return;
            }
            // Hands the cached entries to ReFetchDishPrice built for the given card and table
            // type.
            ReFetchDishPrice.CreateInstance(card, tableTypeId, true).ReFetch(_dishes);
        }

        /// <summary>
        /// 清空订单列表
        /// </summary>
        /// <param name="clearTea">是否清空点茶数据</param>
        public static void ClearOrderData(bool clearTea = false)
        {
            lock (synLocker)
            {
                // clearTea true empties everything; otherwise PayTea entries are kept so the tea
                // charge survives clearing.
                if (clearTea)
                {
                    _dishes?.Clear();
                }
                else
                {
                    _dishes?.RemoveAll(t => t.TeaType != TeaTypeEnums.PayTea);
                }
            }
        }

        /// <summary>
        /// 从本地订单数据清除指定的订单商品数据
        /// </summary>
        /// <param name="orderDishes"></param>
        public static void ClearOrderDataByDish(List<OrderDishViewModel> orderDishes)
        {
            lock (synLocker)
            {
                if (_dishes != null && _dishes.Count > 0)
                {
                    orderDishes.ForEach(item =>
                    {
                        // Matched by OrderDishId; when nothing matches, Find gives null and
                        // Remove(null) removes nothing.
                        var find = _dishes.Find(x => x.OrderDishId == item.OrderDishId);
                        _dishes.Remove(find);
                    });
                }
            }
        }

        /// <summary>
        /// 添加前置数据
        /// </summary>
        /// <param name="dishes"></param>
        public static List<OrderDishViewModel> AddDishes(List<OrderDishViewModel> dishes)
        {
            if (dishes != null && dishes.Count > 0)
            {
                if (dishes.Count == 1)
                {
                    if (dishes.Count(o => o.DishProperty == (int)DishPropertyType.NormalDish) == dishes.Count)
                    {
                        dishes[0].OrderDishId = SnowFlakeUtil.GetId();
                        dishes[0].DishNum = dishes[0].RealDishNum;
                        dishes[0].DishReturnCount = 0;
                        dishes.ForEach(o =>
                        {
                            o.IsDoneOrder = false;
                        });
                    }
                }
                dishes.ForEach(o =>
                {
                    o.StatusCode = (int)OrderDishStatusType.Place;
                    // The old id is kept because the children in the same incoming list are still
                    // linked to it and are looked up by it below.
                    var originId = o.OrderDishId;
                    o.OrderDishId = SnowFlakeUtil.GetId();
                    // Quantity comes from RealDishNum, returns are zeroed and the entry is marked
                    // not done, so it becomes a fresh placed line.
                    o.DishNum = o.RealDishNum;
                    o.DishReturnCount = 0;
                    o.IsDoneOrder = false;
                    if (o.IsMultiMain || o.IsMainPackage)
                    {
                        var childDishes = new List<OrderDishViewModel>();
                        if (o.IsMultiMain)
                        {
                            childDishes = dishes.GetMultiDishChildDishes(originId);
                        }
                        else
                        {
                            childDishes = dishes.GetPackageChildDishes(originId);
                        }
                        //赋值套餐子商品之前关联的主商品订单ID 和 Id赋值
                        childDishes.ForEach(t =>
                        {
                            // Points each child at the main entry's new id before the child gets
                            // its own new id.
                            t.BelongOrderDishId = o.OrderDishId;
                            t.OrderDishId = SnowFlakeUtil.GetId();
                            t.DishNum = t.RealDishNum;
                            t.DishReturnCount = 0;
                            t.IsDoneOrder = false;
                        });
                        if (o.IsMainPackage)
                        {
                            // A set's cooking price is rebuilt from its children, e.g. children
                            // with 2 and 3 give the main entry 5.
                            o.ActualCookingPrice = o.CookingPrice = 0;
                            childDishes.FindAll(t => t.IsPackageDishChild).ForEach(t =>
                            {
                                o.CookingPrice += t.CookingPrice;
                                o.ActualCookingPrice += t.ActualCookingPrice;
                            });
                        }
                    }
                    // Runs after the cooking-price rebuild, once for every incoming entry,
                    // children included.
                    BusinessLogicBusiness.CalculateDishInfoAmount(o);
                });
                // The same objects are appended and returned, so the caller's edits to them also
                // change the cache.
                _dishes.AddRange(dishes);
                return dishes;
            }
            // Null or empty input leaves the cache unchanged.
            return new List<OrderDishViewModel>();
        }

        #region 临时，仅修改Dish

        /// <summary>
        /// 删除订单临时数据
        /// </summary>
        /// <param name="orderDishId"></param>
        public static List<long> RemoveTmepOrderDishData(long orderDishId)
        {
            var removedDishIds = new List<long>();
            // A non-positive or unknown id removes nothing and returns an empty list.
            if (orderDishId > 0)
            {
                var dish = Dishes.Find(o => o.OrderDishId == orderDishId);
                if (dish != null)
                {
                    //套餐子商品报错
                    if (dish.IsPackageDishChild)
                    {
                        // A set-meal child cannot be removed on its own, only together with its
                        // main entry.
                        throw new MessageException("套餐子商品不能删除！");
                    }
                    //主商品，仅删除主商品，即将子商品商品id求交返回
                    if (dish.IsMainPackage || dish.IsMultiMain)
                    {
                        List<OrderDishViewModel> childDishes = new List<OrderDishViewModel>();
                        if (dish.IsMainPackage)
                        {
                            // Children are found by the main entry's current id, the value
                            // AddDishes wrote into each child's BelongOrderDishId.
                            childDishes = Dishes.GetPackageChildDishes(dish.OrderDishId);
                        }
                        else
                        {
                            childDishes = Dishes.GetMultiDishChildDishes(dish.OrderDishId);
                        }
                        foreach (var child in childDishes)
                        {
                            Dishes.Remove(child);
                            removedDishIds.Add(child.OrderDishId);
                        }
                    }
                    Dishes.Remove(dish);
                    removedDishIds.Add(dish.OrderDishId);
                }
            }
            // Lists removed children first, then the main entry.
            return removedDishIds;
        }

        /// <summary>
        /// 修改临时订单菜品
        /// </summary>
        /// <param name="currentDishes"></param>
        public static void UpdateTempOrderDish(List<OrderDishViewModel> currentDishes)
        {
            if (currentDishes == null)
            {
                return;
            }
            // With an empty cache there is nothing to replace, so the edited copies are ignored.
            if (Dishes.IsNullOrEmpty())
            {
                return;
            }
            List<OrderDishViewModel> dishes = Dishes;
            Dictionary<OrderDishViewModel, int> dict = new Dictionary<OrderDishViewModel, int>();
            // Amounts are recomputed on the edited copies before they replace the cached entries.
            currentDishes.ForEach(model =>
            {
                //优化：更改菜品数量后更新金额（调动更新金额方法）
                BusinessLogicBusiness.CalculateDishInfoAmount(model);
            });
            //修改菜品排序方式
            dishes.ForEach(o =>
            {
                var dish = currentDishes.Find(t => t.OrderDishId == o.OrderDishId);
                if (dish != null)
                {
                    // This is the cached entry's own position, recorded against the edited copy
                    // that shares its id.
                    var index = dishes.FindIndex(t => t.OrderDishId == dish.OrderDishId);
                    dict[dish] = index;
                }
            });
            foreach (var key in dict.Keys)
            {
                // Removing and inserting at the same index swaps in the edited copy and keeps the
                // order, e.g. [A, B, C] with edited B' gives [A, B', C]. Cached entries that have
                // no edited copy stay as they are.
                dishes.RemoveAt(dict[key]);
                dishes.Insert(dict[key], key);
            }
        }
        #endregion
    }
}
