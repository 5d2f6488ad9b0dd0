/*
 * Extends the stored order-dish record with display and grouping logic for the ordering screen. It
 * adds flags derived from DishProperty, reason IDs looked up in the operation authorizers, a
 * status label, a cooking-request caption, and a test for whether two rows can merge into one
 * line. OrderDishExtend supplies list filters that find a main dish's package children, multi-spec
 * children, package boxes and return rows by BelongOrderDishId or ReturnOrderDishId. These filters
 * have overloads for view-model, OrderDishInfo and OrderDish lists.
 */
using DALLALIN.POS.EMenu.Models.DataModels;
using System.Collections.Generic;
using DALLALIN.RMS.Common;
using System;
using DALLALIN.POS.EMenu.Models.Enums;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    [Serializable]
    public class OrderDishViewModel : OrderDishInfo
    {
        /// <summary>
        /// Defaults the strings to empty and the collections to empty lists, so a new instance
        /// shows no cooking requests and zero reason IDs.
        /// </summary>
        public OrderDishViewModel()
        {
            DishPortions = string.Empty;
            DishSerial = string.Empty;
            DishPriceAdd = 0m;
            DishRequestList = new List<OrderDishRequestMappingInfo>();
            OperationAuthorizers = new List<OrderDishOperationAuthorizerInfo>();
            RowNum = "";
        }

        public string DishSerial { get; set; }

        public string DishName2 { get; set; }

        public string DishPortions { get; set; }

        public List<OrderDishRequestMappingInfo> DishRequestList { get; set; }

        /// <summary>
        /// Builds one item per cooking request: a leading space, the name, and then '*' with the
        /// absolute quantity when that quantity is not 1 or -1. string.Join with a single value
        /// returns that value unchanged. Items are joined with two spaces, so requests A with -2
        /// and B with 1 give " A*2" and " B", which become " A*2   B". With no requests the result
        /// is an empty string.
        /// </summary>
        public string DisplayCookingNames
        {
            get
            {
                List<string> listText = new List<string>();
                if (DishRequestList != null && DishRequestList.Count > 0)
                {
                    DishRequestList.ForEach(o =>
                    {
                        if (Math.Abs(o.RequestNum) != 1m)
                        {
                            listText.Add($" {string.Join("，", $"{o.RequestName}*{Math.Abs(o.RequestNum).ToString("g0")}")}");
                        }
                        else
                        {
                            listText.Add($" {string.Join("，", $"{o.RequestName}")}");

                        }

                    });
                }
                return string.Join("  ", listText);
            }
        }

        /// <summary>
        /// Each of these four flags tests DishProperty against a single DishPropertyType value.
        /// </summary>
        public bool IsMainPackage //是否套餐主菜
        {
            get
            {
                return DishProperty == (int)DishPropertyType.IsPackageMain;
            }
        }//是否套餐主菜

        public bool IsPackageDishChild //是否套餐菜
        {
            get
            {
                return DishProperty == (int)DishPropertyType.IsPackageChild;
            }
        } //是否套餐菜
        public bool IsMultiMain //是否多规格
        {
            get
            {
                return DishProperty == (int)DishPropertyType.IsMultiMain;
            }
        }//是否多规格

        public bool IsMultiDishChild  //是否多规格菜
        {
            get
            {
                return DishProperty == (int)DishPropertyType.IsMulti;
            }
        }  //是否多规格菜

        /// <summary>
        /// Returns the reason ID of the first authorizer record of type Present. It returns 0 when
        /// the list is null or has no such record; DishReturnReasonId does the same for Return.
        /// </summary>
        public int DishPresentReasonId
        {
            get
            {
                if (OperationAuthorizers != null)
                {
                    var authorizer = OperationAuthorizers.Find(o => o.OperationType == (int)OperationAuthoredType.Present);
                    if (authorizer != null)
                    {
                        return authorizer.OperationReasonId;
                    }
                    return 0;
                }
                return 0;
            }
        }
        public int DishReturnReasonId
        {
            get
            {
                if (OperationAuthorizers != null)
                {
                    var authorizer = OperationAuthorizers.Find(o => o.OperationType == (int)OperationAuthoredType.Return);
                    if (authorizer != null)
                    {
                        return authorizer.OperationReasonId;
                    }
                    return 0;
                }
                return 0;
            }
        }
        //是否下单菜
        public bool IsDoneOrder { get; set; }

        //是否为时价菜
        public int IsRandomPrice { get; set; }

        /// <summary>
        /// Later checks override earlier ones. The default label is replaced when IsDoneOrder is
        /// set, and a Return status then wins outright. Otherwise a positive CrossCurrentScene
        /// equal to Prepare, Maked or Completed sets a kitchen-flow label; a positive value
        /// matching none of these keeps the label already chosen.
        /// </summary>
        public string GetOrderDishStatus()
        {
            string status = "未下单";

            if (IsDoneOrder)
            {
                status = "已下单";
            }

            if (OrderDishStatus == (int)OrderedDishStatus.Return)
            {
                status = "已划单";
            }
            else if (CrossCurrentScene > 0)
            {
                switch (CrossCurrentScene)
                {
                    case (int)CrossDishFlowStatus.Prepare:
                        status = "待配菜";
                        break;
                    case (int)CrossDishFlowStatus.Maked:
                        status = "待制作";
                        break;
                    case (int)CrossDishFlowStatus.Completed:
                        status = "待传菜";
                        break;
                }
            }
            
            return status;
        }
        //是否特价菜
        public bool IsSpecialOfferDish
        {
            get { return PriceType == (int)OrderDishPriceType.SpecialOffer; }
        }

        public List<OrderDishOperationAuthorizerInfo> OperationAuthorizers { get; set; }

        public string WaiterName { get; set; }  //点菜员

        /// <summary>
        /// The quantity still in effect after returns; for example, DishNum 5 with DishReturnCount
        /// 2 gives 3.
        /// </summary>
        public decimal RealDishNum => DishNum - DishReturnCount;

        /// <summary>
        /// 临时菜品
        /// </summary>
        public bool IsTemporary { get; set; }

        public int CrossCurrentScene { get; set; }
        /// <summary>
        /// Rows merge only if neither has cooking requests and they match on price, dish, portion,
        /// name, every discount field, price type, tea type, kitchen remark and both online IDs.
        /// Neither may be free, be a return row, have a returned quantity, or be a package child,
        /// and des may not be a package box. Only this row's DishProperty must be IsNormal.
        /// Combined quantity must stay below 9999.999, so 9000 plus 999.999 fails. A null des
        /// returns false.
        /// </summary>
        public bool CanMerge(OrderDishViewModel des)
        {
            if (des == null) return false;
            if ((DishRequestList == null || DishRequestList.Count == 0))
            {
                if ((des.DishRequestList == null || des.DishRequestList.Count == 0))
                {
                    if (des.IsFreeDish == 0 && des.ReturnOrderDishId <= 0 && SalePrice == des.SalePrice && DishId == des.DishId && DishPortionsId == des.DishPortionsId && DishProperty == (int)DishPropertyType.IsNormal && IsFreeDish == 0 &&
                         ReturnOrderDishId <= 0 && DishReturnCount == 0 && des.DishReturnCount == 0 && (DishNum + des.DishNum < 9999.999M) && DishName == des.DishName &&
                         Discount == des.Discount && MemberDiscount == des.MemberDiscount && NormalDiscount == des.NormalDiscount && PriceType == des.PriceType
                         && TeaType == des.TeaType && des.TeaType != (int)DishTeaType.PackageBox && OnlineOrderDishId == des.OnlineOrderDishId 
                        && KitchenRemark == des.KitchenRemark && OnlineOrderId == des.OnlineOrderId)
                    {
                        return !IsPackageDishChild && !des.IsPackageDishChild;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 菜品护优惠金额
        /// </summary>
        public decimal PreferentialAmount { get; set; }

        /// <summary>
        /// 行号
        /// </summary>
        public string RowNum { get; set; }

        /// <summary>
        /// 扩展转换对象为公共逻辑选择菜品键对象
        /// </summary>
        /// <returns></returns>
        public CommonLogicOrderDishView ToCommonLogicOrderDishView()
        {
            // Produces a CommonLogicOrderDishView from this row through ObjectCopyUtil.CopyFrom.
            return ObjectCopyUtil.CopyFrom<OrderDishViewModel, CommonLogicOrderDishView>(this);
        }
        /// <summary>
        /// 取支持合并的菜品，如果菜品有点法，不进行合并
        /// 按菜品id分组，加菜数量
        /// </summary>
        public List<OrderDishViewModel> MergeOrderDishes { get; set; } = new List<OrderDishViewModel>();
        /// <summary>
        /// New instances start at 1, not 0.
        /// </summary>
        public decimal DishNumOriginal { get; set; } = 1;
    }

    [Serializable]
    public class CommonLogicOrderDishView : DALLALIN.RMS.BusinessLogicCommon.Models.AbstractOrderDishData
    {

    }
    public static class OrderDishExtend
    {
        /// <summary>
        /// 取得多规格子菜，包含多规格子菜的所有子菜
        /// </summary>
        public static List<OrderDishViewModel> GetMultiDishChildDishes(this List<OrderDishViewModel> dishes, long mainOrderDishId)
        {
            // Like every filter in this class, it returns a new list from FindAll, which is empty
            // when nothing matches, and it throws if dishes is null. It matches only rows whose
            // BelongOrderDishId equals the given ID.
            return dishes.FindAll(o => o.IsMultiDishChild && o.TeaType != (int)DishTeaType.PackageBox && o.BelongOrderDishId == mainOrderDishId);
        }

        /// <summary>
        /// 取得套餐子菜
        /// </summary>
        public static List<OrderDishViewModel> GetPackageChildDishes(this List<OrderDishViewModel> dishes, long mainOrderDishId)
        {
            return dishes.FindAll(o => o.IsPackageDishChild && o.TeaType != (int)DishTeaType.PackageBox && o.BelongOrderDishId == mainOrderDishId);
        }
        public static List<OrderDishViewModel> GetNotExistsMainPackageDishes(this List<OrderDishViewModel> dishes)
        {
            // Drops only package mains; children, normal dishes and package boxes all stay.
            return dishes.FindAll(o => !o.IsMainPackage);
        }

        /// <summary>
        /// 取得套餐菜品（多规格子菜肴和子套餐）
        /// </summary>
        public static List<OrderDishViewModel> GetPackageChildAndMultiDishes(this List<OrderDishViewModel> dishes, long mainOrderDishId)
        {
            // The union of the two child lookups for one main dish, still excluding package boxes.
            return dishes.FindAll(o => (o.IsPackageDishChild || o.IsMultiDishChild) && o.TeaType != (int)DishTeaType.PackageBox && o.BelongOrderDishId == mainOrderDishId);
        }


        /// <summary>
        /// 取得打包盒菜品
        /// </summary>
        public static List<OrderDishViewModel> GetPackageBoxDishes(this List<OrderDishViewModel> dishes, long mainOrderDishId)
        {
            // The complement of the child lookups: rows linked to the main dish that are package
            // boxes and are neither package nor multi-spec children.
            return dishes.FindAll(o => !o.IsMultiDishChild && !o.IsPackageDishChild && o.TeaType == (int)DishTeaType.PackageBox && o.BelongOrderDishId == mainOrderDishId);
        }



        /// <summary>
        /// 取得退菜
        /// </summary>
        public static List<OrderDishViewModel> GetReturnDishes(this List<OrderDishViewModel> dishes, long mainOrderDishId)
        {
            // Matches on ReturnOrderDishId, the link from a return row to the row it returns, not
            // on BelongOrderDishId.
            return dishes.FindAll(o => o.ReturnOrderDishId == mainOrderDishId);
        }

        /// <summary>
        /// 取得多规格子菜，包含多规格子菜的所有子菜
        /// </summary>
        public static List<OrderDishInfo> GetMultiDishChildDishes(this List<OrderDishInfo> dishes, long mainOrderDishId)
        {
            // Same filter as the view-model overload, written directly against DishProperty, which
            // is the value IsMultiDishChild tests.
            return dishes.FindAll(o => o.DishProperty == (int)DishPropertyType.IsMulti && o.BelongOrderDishId == mainOrderDishId && o.TeaType != (int)DishTeaType.PackageBox);
        }

        /// <summary>
        /// 取得套餐子菜
        /// </summary>
        public static List<OrderDishInfo> GetPackageChildDishes(this List<OrderDishInfo> dishes, long mainOrderDishId)
        {
            return dishes.FindAll(o => o.DishProperty == (int)DishPropertyType.IsPackageChild && o.BelongOrderDishId == mainOrderDishId && o.TeaType != (int)DishTeaType.PackageBox);
        }
        /// <summary>
        /// 取得退菜
        /// </summary>
        public static List<OrderDishInfo> GetReturnDishes(this List<OrderDishInfo> dishes, long mainOrderDishId)
        {
            return dishes.FindAll(o => o.ReturnOrderDishId == mainOrderDishId);
        }



        #region HeadQuarters
        /// <summary>
        /// 取得多规格子菜，包含多规格子菜的所有子菜
        /// </summary>
        public static List<OrderDish> GetMultiDishChildDishes(this List<OrderDish> dishes, long mainOrderDishId)
        {
            // These OrderDish versions repeat the OrderDishInfo filters with the same conditions.
            return dishes.FindAll(o => o.DishProperty == (int)DishPropertyType.IsMulti && o.BelongOrderDishId == mainOrderDishId && o.TeaType != (int)DishTeaType.PackageBox);
        }

        /// <summary>
        /// 取得套餐子菜
        /// </summary>
        public static List<OrderDish> GetPackageChildDishes(this List<OrderDish> dishes, long mainOrderDishId)
        {
            return dishes.FindAll(o => o.DishProperty == (int)DishPropertyType.IsPackageChild && o.BelongOrderDishId == mainOrderDishId && o.TeaType != (int)DishTeaType.PackageBox);
        }
        /// <summary>
        /// 取得退菜
        /// </summary>
        public static List<OrderDish> GetReturnDishes(this List<OrderDish> dishes, long mainOrderDishId)
        {
            return dishes.FindAll(o => o.ReturnOrderDishId == mainOrderDishId);
        }
        #endregion
    }
}
