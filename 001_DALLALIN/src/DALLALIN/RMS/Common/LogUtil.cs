/*
 * Static logging front end over NLog: each Info, Debug, Warn and Error overload awaits GetLog and
 * writes through the returned logger, doing nothing if none comes back. The first GetLog call
 * builds a LogFactory from the app package's NLog.config while holding a semaphore, and loggers
 * are kept in a concurrent dictionary for reuse. CompressLog works apart from the loggers: it
 * picks files in the Documents "logs" folder created within a date range and passes them to
 * ZipUtil.
 */
using System.Collections.Concurrent;
using System.Xml;
using Microsoft.Maui.Storage;
using NLog;
using NLog.Config;

namespace DALLALIN.RMS.Common;

public static class LogUtil
{
    //nlog的缓存
    private static readonly ConcurrentDictionary<string, Logger?> _loggers = new();

    /// <summary>
    /// Stays null until the first GetLog call finishes loading the configuration; every later call
    /// skips initialization.
    /// </summary>
    private static LogFactory? _logFactory;
    private static readonly string _logDir;

    /// <summary>
    /// A one-slot SemaphoreSlim is used instead of lock because initialization awaits a file
    /// stream, and await is not allowed inside a lock block.
    /// </summary>
    private static SemaphoreSlim asyncLocker;

    static LogUtil()
    {
        // CompressLog scans this folder, and GetLog creates it on first use if it does not exist.
        _logDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "logs");
        asyncLocker = new SemaphoreSlim(1);
    }


    /// <summary>
    /// 生成日志压缩文件
    /// </summary>
    public static bool CompressLog(DateTime beginDate, DateTime endDate, out string zipFile, out string errMsg)
    {
        zipFile = string.Empty;
        errMsg = string.Empty;
        try
        {
            // The range is widened to whole days, so 3 May 14:00 to 5 May 09:00 covers 3 May
            // 00:00:00 through 5 May 23:59:59.
            beginDate = beginDate.Date;
            endDate = endDate.Date.AddDays(1).AddSeconds(-1);
            var files = Directory.GetFiles(_logDir);
            var fileInfos = new List<FileInfo>();
            foreach (var file in files)
            {
                var fileInfo = new FileInfo(file);
                if (!fileInfo.Exists) continue;
                // Selection uses the creation time, not the last write time, and both bounds are
                // inclusive.
                if (fileInfo.CreationTime >= beginDate && fileInfo.CreationTime <= endDate)
                {
                    fileInfos.Add(fileInfo);
                }
            }

            return ZipUtil.CompressFile(fileInfos, out zipFile, out errMsg);
        }
        catch (Exception e)
        {
            // Failures are logged and reported through errMsg with a false result instead of being
            // thrown to the caller.
            Error($"压缩日志文件异常,异常信息：{e}");
            errMsg = e.Message;
            return false;
        }
    }


    public static async Task Info(string msg,Type? type=null)
    {
        var log = await GetLog(type);
        log?.Info(msg);
    }

    public static async Task Debug(string msg, Type? type = null)
    {
        var log = await GetLog(type);
        log?.Debug(msg);
    }

    public static async Task Warn(string msg, Type? type = null)
    {
        var log =await GetLog(type);
        log?.Warn(msg);
    }

    public static async Task Warn(string msg, Exception ex, Type? type = null)
    {
        var log =await GetLog(type);
        // The exception's full ToString text, stack trace included, is joined to the message after
        // a newline rather than passed as NLog's exception argument.
        log?.Warn(msg + Environment.NewLine + ex.ToString());
    }

    public static async Task Info(Exception ex, string msg)
    {
        var log =await GetLog();
        log?.Info(ex, msg);
    }

    public static async Task Error(Exception ex, string msg)
    {
        var log =await GetLog();
        log?.Error(ex, msg);
    }

    public static async Task Error(Exception ex)
    {
        var log =await GetLog();
        log?.Error(ex);
    }

    public static async Task Warn(Exception ex, string msg)
    {
        var log =await GetLog();
        log?.Warn(ex, msg);
    }

    public static async Task Error(string msg,Type? type = null)
    {
        var log =await GetLog(type);
        log?.Error(msg);
    }

    public static async Task Error(string msg, Exception ex, Type? type = null)
    {
        var log =await GetLog(type);
        log?.Error(msg + Environment.NewLine + ex.ToString());
    }

    private static async Task<Logger?> GetLog(Type? type = null)
    {
        if (type == null)
        {
            type = typeof(LogUtil);
        }

        if (_logFactory == null)
        {
            await asyncLocker.WaitAsync();
            try
            {
                // Second null test inside the semaphore: a caller that waited while another built
                // the factory must not build a second one.
                if (_logFactory == null)
                {
                    var logFactory = new LogFactory();
                    var stream = await FileSystem.OpenAppPackageFileAsync("NLog.config");
                    logFactory.Configuration = new XmlLoggingConfiguration(XmlReader.Create(stream));
                    if (!Directory.Exists(_logDir))
                    {
                        Directory.CreateDirectory(_logDir);
                    }

                    await stream.DisposeAsync();
                    // Assigned only after the configuration is set, so other callers never see a
                    // factory without its configuration.
                    _logFactory = logFactory;
                }
            }
            finally
            {
                //释放锁
                asyncLocker.Release();
            }
        }

        if (_logFactory != null)
        {
            var fullName = typeof(LogUtil).FullName!;
            // If two callers race past this check, TryAdd keeps only the first logger and the
            // indexer below returns the stored one.
            if (!_loggers.ContainsKey(fullName))
            {
                //调用异步，会过早释放资源
                _loggers.TryAdd(fullName, _logFactory.GetLogger(fullName));
            }

            return _loggers[fullName];
        }

        return null;
    }
}
