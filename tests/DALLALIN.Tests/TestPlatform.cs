namespace DALLALIN.Tests;

/// <summary>
/// Does the host's part, as the app's start does: a fresh app data folder for the test run (also
/// the home folder, so that LogUtil's logs folder lands in it), and the MAUI platform stand-in registered.
/// </summary>
public static class TestPlatform
{
    private static readonly Lazy<string> AppData = new(() =>
    {
        var dir = Directory.CreateTempSubdirectory("dallalin-test-").FullName;
        Environment.SetEnvironmentVariable(MauiPlatform.PlatformFileSystem.AppDataVariable, dir);
        Environment.SetEnvironmentVariable("HOME", dir);
        MauiPlatform.PlatformFileSystem.Register();
        return dir;
    });

    public static string Init() => AppData.Value;

    // The host's part comes before any library code runs, as LogUtil and ZipUtil fix their folders
    // on first use.
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Start() => Init();
}
