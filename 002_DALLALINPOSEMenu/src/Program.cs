/*
 * Starts the tablet app from the command line. It registers the file system and loads the local
 * config, then reaches the shop in one of three ways: through the shop database, through shop info
 * saved earlier, or by binding to the shop through the cloud with the shop code argument. It then
 * logs the staff member in and loads the base data into `ConfigDataCache`, runs the background
 * jobs until Ctrl+C, and returns 2 for missing arguments, 1 for a startup failure, and 0 after a
 * normal stop.
 */
using DALLALIN.POS.EMenu.Business;
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.POS.EMenu.Business.Tasks;
using DALLALIN.POS.EMenu.Client.Data;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.Common;
using DALLALIN.RMS.Common.EventsManager;

namespace DALLALIN.POS.EMenu;

/// <summary>
/// The app's start: sets up the platform, the shop and the staff member's session, then keeps the
/// base data refreshed until Ctrl+C. Usage: DALLALINPOSEMenu &lt;user&gt; &lt;password&gt; [shop code]
/// </summary>
public static class Program
{
    /// <summary>The cloud back office's host for binding a shop (else the fixed ApiHost).</summary>
    public const string CloudHostVariable = "DALLALIN_CLOUD_HOST";

    public static async Task<int> Main(string[] args)
    {
        // Both user and password are required, and the shop code is optional.
        if (args.Length < 2)
        {
            Console.Error.WriteLine("用法: DALLALINPOSEMenu <工号> <密码> [店铺编码]");
            return 2;
        }
        try
        {
            MauiPlatform.PlatformFileSystem.Register();
            Console.WriteLine($"数据目录: {FileSystem.AppDataDirectory}");

            await ConfigDataCache.LoadLocalConfig();
            Console.WriteLine($"本地配置: 连接方式 {ConfigDataCache.LocalConfig.ConnectionType}");

            // Connection type None cannot start; the `MessageException` text reaches the console
            // through the catch below.
            if (ConfigDataCache.LocalConfig.ConnectionType == (int)ClientConnectionType.None)
            {
                throw new MessageException("未设置连接方式：请检查 settings/local_config.json");
            }
            // WAL mode needs a reachable shop database before the connection string and the shop
            // constants can be set up from it.
            if (ConfigDataCache.LocalConfig.ConnectionType == (int)ClientConnectionType.WAL)
            {
                if (!await DbConnectHelper.CheckDBConnection())
                {
                    throw new MessageException("未找到数据库：请检查 settings/database.config");
                }
                await BaseBusiness.InitConnectionString();
                Console.WriteLine("数据库: 已连接");
                await BusinessConsts.Init();
            }
            else if (!ConfigDataCache.LocalConfig.ShopInfo.IsNullOrWhiteSpace())
            {
                // Shop info saved by an earlier cloud binding is reused, so the shop code argument
                // is only needed the first time.
                BusinessConsts.InitShopInfoByCloud(ConfigDataCache.LocalConfig.ShopInfo);
            }
            else
            {
                await BindShopByCloud(args);
            }
            Console.WriteLine($"店铺: {BusinessConsts.ShopCode} {BusinessConsts.ShopName}");
            Console.WriteLine($"接口地址: {BusinessConsts.WebApiUrl}");

            // The authorization handler and the event handlers are set before `Login`, so prompts
            // and events raised while logging in are already handled.
            PosPadApi.AuthorHandler = AskSupervisor;
            EventsManager.MsgEvent.Register(ConstsEvents.LOGIN_USER_CHANGED, typeof(Program), PrintEvent);
            EventsManager.MsgEvent.Register(ConstsEvents.NETWORK_STATUS_EVENT, typeof(Program), PrintEvent);

            await PosPadApi.Login(args[0], args[1]);
            Console.WriteLine($"登录: {BusinessConsts.CurrentUser.StaffId} {BusinessConsts.CurrentUser.UserName}");

            // The base data counts printed next are read from the cache that this refresh fills.
            await new RefreshConfigCacheDataJob().RefreshCache();
            Console.WriteLine($"基础数据: 员工 {ConfigDataCache.Staffs.Count}, 桌台 {ConfigDataCache.Tables.Count}, 菜品 {ConfigDataCache.Dishes.Count}, 菜品类别 {ConfigDataCache.DishTypes.Count}, 付款方式 {ConfigDataCache.PaymentTypes.Count}");
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"启动失败: {ex.Message}");
            return 1;
        }

        // `e.Cancel` keeps Ctrl+C from ending the process at once, so `JobManager.Stop` still
        // runs. `TrySetResult` makes a second Ctrl+C harmless.
        var stop = new TaskCompletionSource();
        Console.CancelKeyPress += (_, e) =>
        {
            e.Cancel = true;
            stop.TrySetResult();
        };
        // This and the lines after it lie outside the try, so a failure here is not turned into
        // exit code 1.
        await JobManager.Start();
        Console.WriteLine("运行中，按 Ctrl+C 退出");
        await stop.Task;
        JobManager.Stop();
        return 0;
    }

    /// <summary>
    /// Binds the device to the shop code given after user and password: the shop's API address,
    /// its registration check, then the shop info kept in the device settings.
    /// </summary>
    private static async Task BindShopByCloud(string[] args)
    {
        // Binding needs the shop code as the third argument.
        if (args.Length < 3)
        {
            throw new MessageException("未绑定店铺：请在工号和密码后输入店铺编码");
        }
        // With the environment variable unset, the host becomes an empty string.
        BusinessConsts.MerchantRealHost = Environment.GetEnvironmentVariable(CloudHostVariable) ?? string.Empty;
        BusinessConsts.CloudApiUrl = await new ShopOnlineApi().GetEMenuApiUrlAndCheckShopCode(args[2]);
        var shopInfo = await PosPadApi.CheckClientByCloud(args[2], args[0], args[1]);
        BusinessConsts.InitShopInfoByCloud(shopInfo);
        // Saving the shop info to the local config makes the next start take the saved-shop-info
        // path and skip binding.
        ConfigDataCache.LocalConfig.ShopInfo = shopInfo;
        await ConfigDataCache.SaveLocalConfig(ConfigDataCache.LocalConfig);
        Console.WriteLine("店铺绑定: 已保存");
    }

    private static Task<AuthorHandlerResultVModel> AskSupervisor(string message)
    {
        Console.WriteLine($"需要授权: {message}");
        Console.Write("授权人工号(空为取消): ");
        var user = Console.ReadLine();
        // A blank user cancels the authorization; the password is not asked for.
        if (string.IsNullOrWhiteSpace(user))
        {
            return Task.FromResult(new AuthorHandlerResultVModel { IsCancel = true });
        }
        Console.Write("授权密码: ");
        // Both answers are read synchronously and handed back as an already completed task.
        return Task.FromResult(new AuthorHandlerResultVModel { User = user, Pwd = Console.ReadLine() });
    }

    private static Task PrintEvent(object sender, MsgEventArgs e)
    {
        Console.WriteLine($"事件: {e.EventType} {e.Data}");
        return Task.CompletedTask;
    }
}
