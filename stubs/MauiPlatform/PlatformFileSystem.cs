// Stand-in for the Android platform services behind MAUI Essentials' FileSystem. On plain net10.0
// the real package has no platform and throws for them, so the host registers this one first.
// AppDataDirectory is the folder named by DALLALIN_APP_DATA (else "appdata" beside the program);
// app package files are the files shipped beside the program (such as NLog.config).
using System.Reflection;
using Microsoft.Maui.Storage;

namespace MauiPlatform
{
    public class PlatformFileSystem : IFileSystem
    {
        public const string AppDataVariable = "DALLALIN_APP_DATA";

        public string AppDataDirectory { get; } = Directory.CreateDirectory(
            Environment.GetEnvironmentVariable(AppDataVariable) is { Length: > 0 } dir ? dir : Path.Combine(AppContext.BaseDirectory, "appdata")).FullName;

        public string CacheDirectory => Directory.CreateDirectory(Path.Combine(AppDataDirectory, "cache")).FullName;

        public Task<Stream> OpenAppPackageFileAsync(string filename) =>
            Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

        public Task<bool> AppPackageFileExistsAsync(string filename) =>
            Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));

        /// <summary>
        /// Makes this the FileSystem that MAUI Essentials hands out (its SetCurrent is internal), and
        /// makes sure the documents folder exists, as the Android platform does.
        /// </summary>
        public static void Register()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify));
            typeof(FileSystem).GetMethod("SetCurrent", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!
                .Invoke(null, new object[] { new PlatformFileSystem() });
        }
    }
}
