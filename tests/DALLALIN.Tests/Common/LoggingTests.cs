/*
 * Checks both logging stacks by writing a unique GUID-tagged line and finding it again on disk.
 * For the NLog LogUtil the line is found in the daily file inside its CompressLog archive. For the
 * log4net LogUtil it is found in the info and business files under the base directory's Log
 * folder.
 */
using System.IO.Compression;
using DALLALIN.RMS.Common;
using Log4 = DALLALIN.RMS.Common.Log.LogUtil;

namespace DALLALIN.Tests.Common;

// C1 logging: the app's NLog LogUtil and the desktop version's log4net Log/LogUtil
public class LoggingTests
{
    [Fact]
    public async Task C1_NLogWritesAndCompressLogZips()
    {
        var line = "C1 " + Guid.NewGuid();
        // Info returns a task, and it is awaited before CompressLog reads the files.
        await LogUtil.Info(line);

        // A range of today to today selects a single day, archived as one yyyy-MM-dd.log entry.
        Assert.True(LogUtil.CompressLog(DateTime.Today, DateTime.Today, out var zipFile, out var err), err);
        using var zip = ZipFile.OpenRead(zipFile);
        var entry = Assert.Single(zip.Entries, e => e.Name == DateTime.Today.ToString("yyyy-MM-dd") + ".log");
        using var reader = new StreamReader(entry.Open());
        Assert.Contains(line, reader.ReadToEnd());
    }

    [Fact]
    public void C1_Log4netWritesDailyFiles()
    {
        Log4.SetLogger();
        var line = "C1 " + Guid.NewGuid();
        Log4.Info(line);
        Log4.WriteBizLog(line, "test");

        // The log4net files are named by yyyyMMdd with _info.txt or _biz.txt, and a business line
        // is prefixed by its category in 【】 brackets.
        var day = DateTime.Today.ToString("yyyyMMdd");
        var dir = AppContext.BaseDirectory;
        Assert.Contains(line, File.ReadAllText(Path.Combine(dir, $"Log\\{day}_info.txt")));
        Assert.Contains("【test】" + line, File.ReadAllText(Path.Combine(dir, $"Log\\{day}_biz.txt")));
    }
}
