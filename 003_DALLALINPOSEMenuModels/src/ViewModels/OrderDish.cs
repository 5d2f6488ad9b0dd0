/*
 * Extends the stored order-dish record with client-side data and derives flags and amounts from
 * its base fields. Package and multi-dish roles come from DishProperty, return state from
 * ReturnOrderDishId, and remarks from DishRequestList. Two equality helpers compare dishes on
 * different sets of fields, and both rely on IsRequestListEqual and IsRequestEquals to compare
 * remark lists. AddOrderDish folds another dish's quantities, amounts and matching remarks into
 * this one, and MergeReturnOrderDish uses it to absorb every return row that points at this dish.
 * The three money methods return zero for package children, so totals summed over an order leave
 * those rows out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// 订单菜品[客户端使用]
    /// </summary>
    [Serializable]
    public class OrderDish : OrderDishInfo
    {

        /// <summary>
        /// 菜品单位
        /// </summary>
        public DishPortionsInfo DishUnitInfo { get; set; }

        public DishPortionsMappingInfo DishPortionMap { get; set; }

        /// <summary>
        /// 点菜营业员
        /// </summary>
        public StaffInfo WaiterInfo { get; set; }

        /// <summary>
        /// 收单部门ID--只打退菜的时候才有用,打印机取单据的时候使用
        /// </summary>
        public int DepartmentId { get; set; }

        /// <summary>
        /// 临时套餐-单位可以保存成其他套餐菜品数据
        /// </summary>
        public string PackageOtherChildDish { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNum { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal DishDiscountAmount { get; set; }

        /// <summary>
        /// 菜品是否打印做法加价
        /// </summary>
        public bool IsPrintAddPriceCooking { get; set; }


        /// <summary>
        /// May be null. IsRequestDish and IsRequestListEqual treat null as empty, and AddOrderDish
        /// always replaces it with a new list, so it is empty rather than null after any merge.
        /// </summary>
        public List<OrderDishRequestMappingInfo> DishRequestList { get; set; }

        /// <summary>
        /// 退菜原因
        /// </summary>
        public string DishReturnReason { get; set; }

        /// <summary>
        /// 是否赠菜
        /// </summary>
        public bool IsFree
        {
            // True only when IsFreeDish equals the integer value of YesOrNoEnum.Yes; any other
            // value counts as not free.
            get { return (int)YesOrNoEnum.Yes == IsFreeDish; }
        }

        /// <summary>
        /// 菜品排序   1厨打单退菜  2登录
        /// </summary>
        public int OrderTypeSort { get; set; }


        /// <summary>
        /// 是否估清的菜
        /// </summary>
        public bool IsSaleOut { get; set; }


        /// <summary>
        ///  购物车标记为删除
        /// </summary>
        public bool IsDelete { get; set; }

        /// <summary>
        /// 合并菜品编号
        /// </summary>
        public List<long> MergeOrderDishIds
        {
            // Starts as an empty list so AddOrderDish can append the OrderDishId of each dish
            // merged into this one without a null check.
            get;
            set;
        } = new List<long>();


        /// <summary>
        /// 可退数量
        /// </summary>
        public decimal ValidateQuantity
        {
            // No clamping is applied here. Example: DishNum 5 with DishReturnCount 2 gives 3.
            get { return DishNum - DishReturnCount; }
        }

        /// <summary>
        /// 退菜菜品
        /// </summary>
        public bool IsReturn
        {
            // A positive ReturnOrderDishId marks this row as a return of another dish; zero or a
            // negative value means an ordinary row.
            get { return ReturnOrderDishId > 0; }
        }

        /// <summary>
        /// 确定重量菜
        /// </summary>
        public bool IsConfirmWeightDish
        {
            get { return IsConfirmWeight == (int)YesOrNoEnum.Yes; }
        }

        /// <summary>
        /// 是否套餐菜
        /// </summary>
        public bool IsPackage
        {
            get { return IsPackageMain || IsPackageChild; }
        }

        /// <summary>
        /// 主套餐菜
        /// </summary>
        public bool IsPackageMain
        {
            // DishProperty holds a DishPropertyType as an int. This flag and the package-child and
            // multi-dish flags each test it against a single enum value.
            get { return DishProperty == (int)DishPropertyType.IsPackageMain; }
        }

        /// <summary>
        /// 是否子套餐菜
        /// </summary>
        public bool IsPackageChild
        {
            get { return DishProperty == (int)DishPropertyType.IsPackageChild; }
        }

        /// <summary>
        /// 是否替换或者多配或备注
        /// </summary>
        public bool IsReplaceOrRemark
        {
            // True for a replaced package dish (positive ReplacePackageDishId) or for any dish
            // that carries at least one remark.
            get { return ReplacePackageDishId > 0 || IsRequestDish; }
        }


        /// <summary>
        /// 是否备注
        /// </summary>
        public bool IsRequestDish
        {
            get
            {
                // A null request list counts as having no remarks, so this getter does not throw
                // on null.
                if (DishRequestList == null)
                {
                    return false;
                }
                return DishRequestList.Count > 0;
            }
        }

        /// <summary>
        /// 是否替换套餐菜
        /// </summary>
        public bool ReplacePackage
        {
            get { return ReplacePackageDishId > 0; }

        }



        /// <summary>
        /// 多配套餐菜
        /// </summary>
        public bool IsMultiDish
        {
            get { return IsMultiDishMain || IsMultiDishChild; }
        }


        /// <summary>
        /// 主多配菜
        /// </summary>
        public bool IsMultiDishMain
        {
            get { return DishProperty == (int)DishPropertyType.IsMultiMain; }
        }


        /// <summary>
        /// 多配子菜
        /// </summary>
        public bool IsMultiDishChild
        {
            get { return DishProperty == (int)DishPropertyType.IsMulti; }
        }

        /// <summary>
        /// 菜品大类
        /// </summary>
        public DishTypeInfo DishBigType { get; set; }

        /// <summary>
        /// 菜品小类
        /// </summary>
        public DishTypeInfo DishSmallType { get; set; }

        /// <summary>
        /// 结算使用 同OrderDish.SumMoney_重要
        /// </summary>
        /// <returns></returns>
        public decimal SumAterDiscountMoney()
        {
            // Package child rows yield zero so that summing this over every dish of an order
            // leaves them out. SumMoney and CalSumBaseMoney follow the same rule.
            if (IsPackageChild) return 0.0M;//防止计算
            return AfterDiscountAmount;
        }

        /// <summary>
        /// 获取折扣
        /// </summary>
        /// <returns></returns>
        public decimal GetDiscount()
        {
            // Scales the stored Discount down by a factor of 100 to give a rate.
            return Discount / 100;
        }

        /// <summary>
        /// 计算金额
        /// </summary>
        /// <returns></returns>
        public decimal SumMoney()
        {
            if (IsPackageChild) return 0.0M;//防止计算
            return DishSaleAmount;
        }

        /// <summary>
        /// 计算金额
        /// </summary>
        /// <returns></returns>
        public decimal CalSumBaseMoney()
        {
            if (IsPackageChild) return decimal.Zero;//套餐子菜不允许计算
            return DishOrgSaleAmount;
        }


        public bool IsPosEquals(OrderDish orderDish)
        {
            if (orderDish == null)
            {
                return false;
            }
            // Multi-dish main and child rows never compare equal, even to themselves, so they are
            // never grouped by this test.
            if (this.IsMultiDishChild || this.IsMultiDishMain)
            {
                return false;
            }
            // Compares the full remark list, priced and unpriced items alike, because false is
            // passed in place of the default true.
            return this.DishName.Equals(orderDish.DishName) && this.IsReturn == orderDish.IsReturn && this.DishPortionsId == orderDish.DishPortionsId
                   && IsPOSDishRequestListEqual(this.DishRequestList, orderDish.DishRequestList, false)
                   && this.DishPrice == orderDish.DishPrice && this.Discount == orderDish.Discount
                   && this.IsFree == orderDish.IsFree && this.DishReturnReason == orderDish.DishReturnReason
                   && this.DishProperty == orderDish.DishProperty;
        }

        public bool IsKitEquals(OrderDish orderDish)
        {
            if (orderDish == null)
            {
                return false;
            }
            // Uses a different field set than IsPosEquals: name, full remark list, price, portion
            // name and the exact ReturnOrderDishId. DishUnitInfo is read on both dishes, so it
            // must be set on each.
            return this.DishName.Equals(orderDish.DishName)
                    && IsDishRequestListEqual(this.DishRequestList, orderDish.DishRequestList)
                    && this.DishPrice == orderDish.DishPrice
                    && this.DishUnitInfo.DishPortionsName == orderDish.DishUnitInfo.DishPortionsName
                && this.ReturnOrderDishId.Equals(orderDish.ReturnOrderDishId);
        }

        /// <summary>
        /// By default only requests with a positive RequestPrice are compared; IsPosEquals passes
        /// false to compare every request.
        /// </summary>
        public bool IsPOSDishRequestListEqual(List<OrderDishRequestMappingInfo> newList,
                                               List<OrderDishRequestMappingInfo> oldList, bool ignoreRequestPrice = true)
        {
            return this.IsRequestListEqual(newList, oldList, ignoreRequestPrice);
        }

        public bool IsDishRequestListEqual(List<OrderDishRequestMappingInfo> newList,
                                               List<OrderDishRequestMappingInfo> oldList)
        {
            return this.IsRequestListEqual(newList, oldList, false);
        }

        public bool IsRequestListEqual(List<OrderDishRequestMappingInfo> newList,
                                               List<OrderDishRequestMappingInfo> oldList, bool ignoreRequestPrice = true)
        {
            // Null lists are swapped for empty ones, so a null list and an empty list compare
            // equal.
            if (oldList == null)
            {
                oldList = new List<OrderDishRequestMappingInfo>();
            }
            if (newList == null)
            {
                newList = new List<OrderDishRequestMappingInfo>();
            }
            var sourceRequests = newList;
            var targetRequests = oldList;
            // With ignoreRequestPrice true, requests whose RequestPrice is zero or less are
            // dropped from both sides before the counts are compared.
            if (ignoreRequestPrice)
            {
                sourceRequests =
                    newList.FindAll(o => o.RequestPrice > 0);
                targetRequests = oldList.FindAll(o => o.RequestPrice > 0);
            }
            if (sourceRequests.Count != targetRequests.Count)
            {
                return false;
            }
            bool isEqual = true;
            // Each source request only needs some matching target request, and matches are not
            // paired off. The test therefore also relies on the equal counts checked above.
            sourceRequests.ForEach(sourceObj =>
                {
                    if (!targetRequests.Exists(targetObj => this.IsRequestEquals(targetObj, sourceObj)))
                    {
                        isEqual = false;
                    }
                }
                );
            return isEqual;
        }

        /// <summary>
        /// Two nulls are equal and a single null is not. Otherwise RequestId and RequestName must
        /// match, and the second argument must not be a Reference extend item. IsRequestListEqual
        /// passes its source item second, so a source request of Reference type never finds a match
        /// and makes the lists unequal.
        /// </summary>
        public bool IsRequestEquals(OrderDishRequestMappingInfo from, OrderDishRequestMappingInfo target)
        {
            if (target == null && from == null)
            {
                return true;
            }
            if (target == null || from == null)
            {
                return false;
            }
            return from.RequestId == target.RequestId && from.RequestName == target.RequestName && target.ExtendItemType != (int)OrderDishExtendItemType.Reference;
        }

        /// <summary>
        /// 合并菜品
        /// </summary>
        /// <param name="orderDishNew"></param>
        public void AddOrderDish(OrderDish orderDishNew)
        {
            // Sums the other dish's quantities and amounts into this one.
            MergeOrderDishIds.Add(orderDishNew.OrderDishId);
            // This dish is changed in place, and the caller must pass a non-null dish.
            this.DishNum += orderDishNew.DishNum;
            this.DishReturnCount += orderDishNew.DishReturnCount;
            this.CookingPrice += orderDishNew.CookingPrice;
            this.ActualCookingPrice += orderDishNew.ActualCookingPrice;
            this.DishSaleAmount += orderDishNew.DishSaleAmount;
            this.DiscountAmount += orderDishNew.DiscountAmount;
            this.DishOrgSaleAmount += orderDishNew.DishOrgSaleAmount;
            this.MemberAmount += orderDishNew.MemberAmount;
            this.MemberDiscountAmount += orderDishNew.MemberDiscountAmount;
            this.MemberPreferentialAmount += orderDishNew.MemberPreferentialAmount;
            this.PresentAmount += orderDishNew.PresentAmount;
            this.NormalDiscountAmount += orderDishNew.NormalDiscountAmount;
            this.SpecialAmount += orderDishNew.SpecialAmount;
            this.SpecialPreferentialAmount += orderDishNew.SpecialPreferentialAmount;
            this.AfterDiscountAmount += orderDishNew.AfterDiscountAmount;
            // The other dish's return count is added first; then the absolute value of its DishNum
            // is subtracted. Example: a return count of 1, with the other dish's DishNum 2 and
            // return count 0, gives 1 and then 1 − 2 = −1, which is clamped to 0.
            this.DishReturnCount -= Math.Abs(orderDishNew.DishNum);
            //菜品退菜数量 小于 0 初始化为0
            if (this.DishReturnCount < 0) this.DishReturnCount = 0;
            // Rebuilds the remark list from this dish's own requests and merges duplicates. A
            // request with a nonzero RequestId joins an earlier one with the same id, and one with
            // RequestId 0 joins by RequestName. The first occurrence object is reused and mutated,
            // not copied.
            List<OrderDishRequestMappingInfo> dishRequestListWithPrint = new List<OrderDishRequestMappingInfo>();//菜品做法
            if (DishRequestList != null)
            {
                DishRequestList.ForEach(request =>
                {
                    var mergedRequest = dishRequestListWithPrint.Find(o => o.RequestId == request.RequestId);
                    if (request.RequestId == 0)
                    {
                        mergedRequest = dishRequestListWithPrint.Find(o => o.RequestName == request.RequestName);
                    }
                    if (mergedRequest == null)
                    {
                        mergedRequest = request;
                        dishRequestListWithPrint.Add(mergedRequest);
                    }
                    else
                    {
                        // A duplicate adds only its own counts and returns early. The other dish's
                        // counts are therefore added once per distinct request, not once per
                        // duplicate.
                        mergedRequest.RequestNum += request.RequestNum;
                        mergedRequest.ReturnRequestNum += request.ReturnRequestNum;
                        return;
                    }
                    // For a first occurrence, finds the other dish's request by both id and name,
                    // or by name alone when the id is 0, and adds its counts. Requests that appear
                    // only in the other dish are not carried over.
                    var otherRequest = orderDishNew.DishRequestList?.Find(o => o.RequestId == request.RequestId && o.RequestName == request.RequestName);
                    if (request.RequestId == 0)
                    {
                        otherRequest = orderDishNew.DishRequestList?.Find(o => o.RequestName == request.RequestName);
                    }
                    if (otherRequest != null)
                    {
                        mergedRequest.RequestNum += otherRequest.RequestNum;
                        mergedRequest.ReturnRequestNum += otherRequest.ReturnRequestNum;
                    }

                });
            }
            this.DishRequestList = dishRequestListWithPrint;
        }

        /// <summary>
        /// 合并退菜
        /// </summary>
        /// <param name="listAllOrderDish"></param>
        public void MergeReturnOrderDish(List<OrderDish> listAllOrderDish)
        {
            // Looks up this dish by OrderDishId in the given list. Nothing happens if it is
            // missing or is itself a return row.
            var currentOrder = listAllOrderDish.Find(t => t.OrderDishId == this.OrderDishId);
            if (currentOrder != null && currentOrder.ReturnOrderDishId == 0)
            {
                // Collects every row whose ReturnOrderDishId points at this dish. Each one is then
                // folded in through AddOrderDish, which also records its id in MergeOrderDishIds.
                var returnList = listAllOrderDish.FindAll(o => o.ReturnOrderDishId > 0 && o.ReturnOrderDishId.Equals(currentOrder.OrderDishId));
                if (returnList.Count <= 0)
                {
                    return;
                }
                returnList.ForEach(returnOrder =>
                {
                    this.AddOrderDish(returnOrder);
                });
            }
        }
    }


}
