/*
 * Bundles what the order-dish page loads in one response: the DiningOrderInfo, its dish lines,
 * member card, sold-out dishes and portions, promotion give quantities, timers and hung dishes. It
 * is a plain container, and its list properties stay null, not empty, until assigned.
 */
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.ViewModels;
using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Models.PadApiResponses;

public class OrderDishPageInitResponse
{
    /// <summary>
    /// 订单信息
    /// </summary>
    public DiningOrderInfo Order { get; set; }
    /// <summary>
    /// 订单菜品
    /// </summary>
    public List<OrderDishViewModel> OrderDishes { get; set; }
    /// <summary>
    /// 是否可用会员优惠
    /// </summary>
    public bool CanUseMemberPreferential { get; set; }
    /// <summary>
    /// 沽清菜品列表
    /// </summary>
    public List<DishSaleOutInfo> ListSaleOutDishes { get; set; }

    /// <summary>
    /// 份量沽清菜品列表
    /// </summary>
    public List<DishSaleOutPortionsInfo> ListSaleOutPortionsDishes { get; set; }

    public MemberCardViewModel MemberCard { get; set; }

    public List<PromotionHasGiveQtyDataVModel> PromotionHasGiveQtyDatas { get; set; }
    
    /// <summary>
    /// 计时计费数据
    /// </summary>
    public List<DiningOrderTimerInfo> OrderTimers { get; set; }
    
    
    /// <summary>
    /// 挂单主菜，存放子菜信息
    /// </summary>
    public List<HangOrderDishInfo> HangOrders { get; set; }
}
