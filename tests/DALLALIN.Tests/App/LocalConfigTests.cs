/*
 * Checks that device settings survive a save and reload. A missing or broken settings file gives
 * default values and writes an error to the log. The cached config is reset through reflection
 * before each load, so every load reads the file.
 */
using DALLALIN.POS.EMenu.Business;
using DALLALIN.POS.EMenu.Models.ViewModels;

namespace DALLALIN.Tests.App;

// J1 device settings
public class LocalConfigTests
{
    /// <summary>
    /// The settings path sits under the folder that TestPlatform.Init returns.
    /// </summary>
    private static readonly string ConfigPath = Path.Combine(TestPlatform.Init(), "settings", "local_config.json");

    // As at a fresh start (the setter is private).
    internal static void SetLocalConfig(LocalConfigVModel value) => typeof(ConfigDataCache).GetProperty(nameof(ConfigDataCache.LocalConfig)).SetValue(null, value);

    [Fact]
    public async Task J1_SavedSettingsLoadBack()
    {
        await ConfigDataCache.SaveLocalConfig(new LocalConfigVModel { ConnectionType = 1, TableBillPrinterIp = "127.0.0.1", PrintHeaderLines = 3 });
        // Clearing the cache forces LoadLocalConfig to read back the file that was just saved.
        SetLocalConfig(null);

        await ConfigDataCache.LoadLocalConfig();

        Assert.Equal(1, ConfigDataCache.LocalConfig.ConnectionType);
        Assert.Equal("127.0.0.1", ConfigDataCache.LocalConfig.TableBillPrinterIp);
        Assert.Equal(3, ConfigDataCache.LocalConfig.PrintHeaderLines);
    }

    [Fact]
    public async Task J1_MissingOrCorruptFileGivesDefaults()
    {
        if (File.Exists(ConfigPath)) File.Delete(ConfigPath);
        SetLocalConfig(null);
        await ConfigDataCache.LoadLocalConfig();
        Assert.Equal(0, ConfigDataCache.LocalConfig.ConnectionType);

        Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
        await File.WriteAllTextAsync(ConfigPath, "{ \"ConnectionType\": ");
        // The cache is preset to 2. Getting 0 back shows that a failed load replaces the cached
        // value with defaults instead of keeping the old one.
        SetLocalConfig(new LocalConfigVModel { ConnectionType = 2 });
        await ConfigDataCache.LoadLocalConfig();
        Assert.Equal(0, ConfigDataCache.LocalConfig.ConnectionType);

        var logFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "logs", $"{DateTime.Now:yyyy-MM-dd}.log");
        // The error is logged asynchronously, so this waits up to 50 × 100 ms for the line to
        // appear in today's log.
        for (var i = 0; i < 50 && !(File.Exists(logFile) && (await File.ReadAllTextAsync(logFile)).Contains("加载本地配置错误")); i++)
        {
            await Task.Delay(100);
        }
        Assert.Contains("加载本地配置错误", await File.ReadAllTextAsync(logFile));
    }
}
