using DALLALIN.POS.EMenu.Business;
using DALLALIN.POS.EMenu.Client.Data;
using PosServer;

namespace DALLALIN.Tests.App;

/// <summary>
/// The demo shop as the app's start meets it: the shop database that scripts/db.sh loads, the POS
/// stand-in on the port that the database names, and the app's own LAN start-up steps run.
/// </summary>
public static class Shop
{
    public static async Task<Server> Start()
    {
        var settings = Directory.CreateDirectory(Path.Combine(TestPlatform.Init(), "settings")).FullName;
        await File.WriteAllTextAsync(Path.Combine(settings, "local_config.json"), "{\"ConnectionType\":1}");
        await DbConnectHelper.SaveSettingConnectionString(Program.DefaultDatabase);
        await ConfigDataCache.LoadLocalConfig();
        await BaseBusiness.InitConnectionString();
        var server = Server.Start(Program.DefaultPort);
        await BusinessConsts.Init();
        return server;
    }
}
