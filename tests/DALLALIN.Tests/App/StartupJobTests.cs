/*
 * Checks the app's start-up path against the PosServer Server from Shop.Start: BusinessConsts.Init
 * finding the API and the shop's identity, staff login and supervisor authorization through
 * PosPadApi, and base data loaded into ConfigDataCache by JobManager and
 * RefreshConfigCacheDataJob. Outcomes the app signals by event, a changed login user or a network
 * status, are caught by handlers registered once on EventsManager.MsgEvent that complete a
 * TaskCompletionSource with the event data. One test reaches the server shop's private baseData by
 * reflection to add set-meal rows, and zeroes the cache's hash codes so the refresh fetches those
 * sections again.
 */
using DALLALIN.POS.EMenu.Business;
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.POS.EMenu.Business.Tasks;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.PadApiResponses;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.Common;
using DALLALIN.RMS.Common.EventsManager;
using System.Reflection;
using PosServer;

namespace DALLALIN.Tests.App;

// J3 find the POS API and read the shop; J5 log in and supervisor authorization; J6 base data.
public class StartupJobTests
{
    [Fact]
    public async Task J3_InitFindsTheApiAndReadsTheShop()
    {
        // The using block disposes the server before Init runs a second time, so that call cannot
        // connect and names the address in its error.
        using (var server = await Shop.Start())
        {
            Assert.Equal(server.BaseUrl, BusinessConsts.WebApiUrl);
            Assert.Equal(server.Shop.ShopCode, BusinessConsts.ShopCode);
            Assert.Equal(server.Shop.ShopKey, BusinessConsts.ShopKey);
            Assert.Equal("演示餐厅", BusinessConsts.ShopName);
            Assert.Equal(1001, BusinessConsts.ShopOrg);
        }
        var ex = await Assert.ThrowsAsync<MessageException>(() => BusinessConsts.Init());
        Assert.StartsWith("无法连接到服务器[127.0.0.1:", ex.Message);
    }

    [Fact]
    public async Task J5_LoginAuthorizationAndExpiredSession()
    {
        using var server = await Shop.Start();
        var ex = await Assert.ThrowsAsync<MessageException>(() => PosPadApi.Login("1001", "wrong"));
        Assert.Equal("用户名或密码错误", ex.Message);
        await PosPadApi.Login("1001", "1234");
        Assert.Equal(1, BusinessConsts.CurrentStaffId);
        Assert.Equal(server.BaseUrl, BusinessConsts.MerchantRealHost);
        Assert.Equal("李经理", (await PosPadApi.CheckUserRole("9001", "8888", 1)).UserName);
        ex = await Assert.ThrowsAsync<MessageException>(() => PosPadApi.CheckUserPassword(SecurityUtil.ToMD5("wrong")));
        Assert.Equal("用户名或密码错误", ex.Message);
        // A failed password check leaves LastCheckedStaffId at 0.
        Assert.Equal(0, BusinessConsts.LastCheckedStaffId);

        var prompts = new List<string>();
        // The handler answers with supervisor 9001 and records each prompt; a dish discount of 80
        // asks for authorization exactly once, and a cancelled prompt makes the same call fail.
        PosPadApi.AuthorHandler = message =>
        {
            prompts.Add(message);
            return Task.FromResult(new AuthorHandlerResultVModel { User = "9001", Pwd = "8888" });
        };
        await PosPadApi.SetDishDiscount(1, 80, 1);
        Assert.Equal(new[] { "该操作需要主管授权" }, prompts);
        PosPadApi.AuthorHandler = _ => Task.FromResult(new AuthorHandlerResultVModel { IsCancel = true });
        ex = await Assert.ThrowsAsync<MessageException>(() => PosPadApi.SetDishDiscount(1, 80, 1));
        Assert.Equal("授权错误，操作失败！", ex.Message);

        // Setting SessionID to "expired" makes the next call fail with a login-expired message and
        // raises LOGIN_USER_CHANGED with true, awaited for at most five seconds.
        var changed = new TaskCompletionSource<object>();
        EventsManager.MsgEvent.Register(ConstsEvents.LOGIN_USER_CHANGED, this, (_, e) => Task.FromResult(changed.TrySetResult(e.Data)), isOnce: true);
        BusinessConsts.SessionID = "expired";
        ex = await Assert.ThrowsAsync<MessageException>(() => PosPadApi.ClearAllPreferential(1));
        Assert.StartsWith("登录已失效", ex.Message);
        Assert.Equal(true, await changed.Task.WaitAsync(TimeSpan.FromSeconds(5)));
    }

    [Fact]
    public async Task J6_BaseDataLoadsKeepsUnchangedSectionsAndGoesOffline()
    {
        // One source takes the first network event after start-up, expected true, and the other
        // the event after the server is gone, expected false.
        var online = new TaskCompletionSource<object>();
        var offline = new TaskCompletionSource<object>();
        EventsManager.MsgEvent.Register(ConstsEvents.NETWORK_STATUS_EVENT, this, (_, e) => Task.FromResult(online.TrySetResult(e.Data)), isOnce: true);
        try
        {
            using (var server = await Shop.Start())
            {
                await PosPadApi.Login("1001", "1234");
                await JobManager.Start();
                Assert.Equal(true, await online.Task.WaitAsync(TimeSpan.FromSeconds(20)));
                Assert.Equal(NetStatus.Online, BusinessConsts.CurrentNetStatus);
                Assert.NotEmpty(ConfigDataCache.Staffs);
                Assert.NotEmpty(ConfigDataCache.Tables);
                Assert.NotEmpty(ConfigDataCache.DishViewList);
                Assert.NotEmpty(ConfigDataCache.PaymentTypes);
                Assert.NotEmpty(ConfigDataCache.TimeChargeOffers);
                Assert.Equal(server.Shop.ShopCode, ConfigDataCache.GetShopCode());

                // Assert.Same shows that a refresh with no changed data keeps the same Dishes
                // instance rather than replacing it.
                var dishes = ConfigDataCache.Dishes;
                await new RefreshConfigCacheDataJob().RefreshCache();
                Assert.Same(dishes, ConfigDataCache.Dishes);
            }
            // With the server disposed, Execute cannot reach it, so the status turns Offline and
            // the event carries false.
            EventsManager.MsgEvent.Register(ConstsEvents.NETWORK_STATUS_EVENT, this, (_, e) => Task.FromResult(offline.TrySetResult(e.Data)), isOnce: true);
            await new RefreshConfigCacheDataJob().Execute();
            Assert.Equal(NetStatus.Offline, BusinessConsts.CurrentNetStatus);
            Assert.Equal(false, await offline.Task);
        }
        finally
        {
            // Stops the jobs even when an assertion above fails.
            JobManager.Stop();
        }
    }

    [Fact]
    public async Task J6_SetMealRowsMissingFromTheCacheAreLeftOut()
    {
        using var server = await Shop.Start();
        await PosPadApi.Login("1001", "1234");
        // The stand-in's base data gets a set meal on dish 2 without unit ids. Its group 1 holds
        // dish 9 and package-dish row 9, neither in the cache, beside rows that are; there is no
        // group 9.
        var data = (GetBaseDataVModel)typeof(DemoShop).GetField("baseData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(server.Shop);
        ResPackageDishView Row(int dishId, int packageDishId) => new() { DishId = dishId, PackageDishId = packageDishId };
        data.DishPackageGroups.Add(new DishPackageGroupInfoView { DishPackageGroupId = 1, PackageId = 2 });
        data.AllPackageList.Add(new ResPackageView
        {
            DishId = 2,
            PackageGroupList =
            {
                new() { PackageGroupId = 1, PackageGroupMustDishList = { Row(1, 1), Row(9, 1), Row(1, 9) }, PackageGroupNotMustDishList = { Row(3, 2), Row(9, 2) } },
                new() { PackageGroupId = 9 },
            },
        });
        // Zeroing both hash codes makes the next refresh fetch the set-meal sections again instead
        // of keeping the cached ones.
        ConfigDataCache.BaseDataRequest.AllPackageListHashCode = ConfigDataCache.BaseDataRequest.DishPackageGroupsHashCode = 0;
        try
        {
            await new RefreshConfigCacheDataJob().RefreshCache();
            var package = ConfigDataCache.AllPackageList.Single(p => p.Dish.DishId == 2);
            // No unit ids leave PortionsList empty; rows naming dish 9 or package-dish 9 and the
            // missing group 9 are dropped, so only dish 1 stays required and dish 3 optional.
            Assert.Empty(package.PortionsList);
            var group = Assert.Single(package.PackageGroupList);
            Assert.Equal(new[] { 1 }, group.PackageGroupMustDishList.Select(d => d.Dish.DishId));
            Assert.Equal(new[] { 3 }, group.PackageGroupNotMustDishList.Select(d => d.Dish.DishId));
        }
        finally
        {
            // The next load takes the demo shop's own set meals again.
            ConfigDataCache.BaseDataRequest.AllPackageListHashCode = ConfigDataCache.BaseDataRequest.DishPackageGroupsHashCode = 0;
        }
    }
}
