using DALLALIN.POS.EMenu.Business;
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;

namespace DALLALIN.Tests.App;

// J8 order dishes and price them: the demo shop's menu priced through BusinessLogicBusiness (and
// DishPriceLogicBiz under it), the cart, and the dishes saved to an order on the POS stand-in.
public class PricingJobTests
{
    private static readonly MemberCardViewModel Card = new() { MemberCardId = 8, CardNumber = "88000008", CouponType = MemberCouponType.VipPrice };

    private static DishPriceModel Priced(int dishId, DateTime time, MemberCardViewModel card = null) =>
        BusinessLogicBusiness.FindDishPriceViewList(time, card, 1, 0).Single(d => d.Dish.DishId == dishId);

    /// <summary>The dish in its first portion, with a package's sub-dishes after it.</summary>
    private static List<OrderDishViewModel> Order(DishPriceModel dish, decimal dishNum) =>
        BusinessLogicBusiness.OrderDefaultDish(dish, dish.Units[0].PortionsId, dishNum, 1);

    [Fact]
    public async Task J8_NormalSaleSchemeMemberPackageAndWeighedPrices()
    {
        using var server = await OrderingJobTests.LoggedIn();
        var now = DateTime.Now;
        var fish = Order(Priced(2, now), 1)[0];
        Assert.Equal((88m, 88m), (fish.SalePrice, fish.DishSaleAmount));
        // The normal price scheme ends at 23:59, which holds to its last second.
        Assert.Equal(88m, Order(Priced(2, now.Date.Add(new TimeSpan(23, 59, 30))), 1)[0].SalePrice);
        // The chicken's sale scheme runs from 2025 on: its price inside, the normal one before.
        var chicken = Order(Priced(1, now), 2)[0];
        Assert.Equal((28m, 56m, 20m), (chicken.SalePrice, chicken.DishSaleAmount, chicken.SpecialPreferentialAmount));
        Assert.Equal(38m, Order(Priced(1, new DateTime(2024, 6, 1, 12, 0, 0)), 1)[0].SalePrice);
        var memberFish = Order(Priced(2, now, Card), 1)[0];
        Assert.Equal((78m, 10m), (memberFish.SalePrice, memberFish.MemberPreferentialAmount));
        // Whole-bill discounts: a normal dish joins; rice (not discountable) and a sale-scheme price that does not allow it do not.
        Assert.Equal(new[] { true, false, false }, new[] { fish, Order(Priced(3, now), 1)[0], chicken }.Select(BusinessLogicBusiness.IsAllowRateDiscount));

        var package = Order(Priced(4, now), 1);
        Assert.Equal(new[] { 4, 1, 3 }, package.Select(d => d.DishId));
        var subDishes = BusinessLogicBusiness.CalculatePackageSubDishPrice(package[0], package.Skip(1).ToList());
        Assert.Equal(package[0].SalePrice, subDishes.Sum(d => d.SalePrice * d.DishNum));
        Assert.Equal(100m, package[0].SalePrice);

        // 1.37 jin of shrimp at 68 is 93.16, rounded to the jiao as the shop's small-amount rule says.
        Assert.Equal(93.2m, Order(Priced(5, now), 1.37m)[0].DishSaleAmount);

        // A fixed price scheme on the fish that ends today still holds today.
        var scheme = new FixedPriceSchemeModel
        {
            FixedPriceScheme = new() { ValidBeginDate = now.Date, ValidEndDate = now.Date, UsePeriod = 1 },
            FixedPriceSchemeTimespans = new() { new() { BeginTime = TimeSpan.Zero, EndTime = TimeSpan.FromDays(1) } },
            FixedPriceSchemeDetails = new() { new() { DataType = 2, DishId = 2, UnitId = fish.DishPortionsId } },
        };
        ConfigDataCache.FixedPriceSchemes.Add(scheme);
        try
        {
            Assert.True(ReFetchDishPrice.CreateInstance(null, 1).ExistsDish(2, fish.DishPortionsId, fish.DishTypeId));
        }
        finally
        {
            ConfigDataCache.FixedPriceSchemes.Remove(scheme);
        }
    }

    [Fact]
    public async Task J8_CartSavedToAnOrderAndReadBack()
    {
        using var server = await OrderingJobTests.LoggedIn();
        var now = DateTime.Now;
        UserOrderDishDataCache.ClearOrderData(true);
        UserOrderDishDataCache.AddDishes(Order(Priced(2, now), 1));
        UserOrderDishDataCache.AddDishes(Order(Priced(4, now), 1));
        var rice = UserOrderDishDataCache.AddDishes(Order(Priced(3, now), 1));
        rice[0].DishNum = 3;
        UserOrderDishDataCache.UpdateTempOrderDish(rice);
        // Five lines: the fish, the package with its chicken and two rice, and three rice.
        Assert.Equal((5, 8m, 88m + 100m + 6m), (UserOrderDishDataCache.Dishes.Count, UserOrderDishDataCache.TotalDishCount, UserOrderDishDataCache.TotalAmount));
        Assert.Equal(new[] { rice[0].OrderDishId }, UserOrderDishDataCache.RemoveTmepOrderDishData(rice[0].OrderDishId));
        UserOrderDishDataCache.RefreshPrice(Card, 1);
        Assert.Equal(78m + 100m, UserOrderDishDataCache.TotalAmount);

        var orderId = await PosPadApi.OpenTable(new OpenTableRequest { diningTableIds = new() { 2 }, peopleNum = 2 });
        var cart = UserOrderDishDataCache.Dishes.ToList();
        await PosPadApi.SaveOrderDishes(new() { orderId }, BusinessConsts.SessionID, cart, "");
        var expected = cart.Select(d => (d.OrderDishId, d.DishNum, d.DishSaleAmount));
        Assert.Equal(expected, (await PosPadApi.GetOrderDishViewModels(orderId)).Select(d => (d.OrderDishId, d.DishNum, d.DishSaleAmount)));
        var page = await PosPadApi.GetOrderDishPageInitData(orderId);
        Assert.Equal(expected, page.OrderDishes.Select(d => (d.OrderDishId, d.DishNum, d.DishSaleAmount)));

        await PosPadApi.CreateRestaurantHangDish(orderId, cart);
        var hang = Assert.Single((await PosPadApi.GetOrderDishPageInitData(orderId)).HangOrders);
        await PosPadApi.DeleteRestaurantHangDish(hang.HangOrderDishId);
        Assert.Empty((await PosPadApi.GetOrderDishPageInitData(orderId)).HangOrders);

        // An empty cart is not sent.
        UserOrderDishDataCache.ClearOrderData();
        var ex = await Assert.ThrowsAsync<MessageException>(() => PosPadApi.SaveOrderDishes(new() { orderId }, BusinessConsts.SessionID, UserOrderDishDataCache.Dishes, ""));
        Assert.Equal("提交商品不能为空", ex.Message);
    }
}
