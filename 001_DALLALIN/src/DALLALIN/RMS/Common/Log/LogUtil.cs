/*
 * Wraps log4net behind static methods that write to three loggers: the class logger for Debug,
 * Info, Warn and Error, a "Biz" logger and a "Print" logger. The static constructor only sets
 * logger levels from inline XML. File appenders are attached in SetLogger and ReloadLogConfig, and
 * setting SystemType calls SetLogger. Every appender takes its directory from LogFilePath, which
 * reads the current SystemType. So appenders built before SystemType changes keep the old
 * directory until they are rebuilt. StartDeleteLogFiles is a separate endless background loop that
 * removes old files from those directories.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Filter;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using DALLALIN.RMS.Common.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace DALLALIN.RMS.Common.Log
{
    public static class LogUtil
    {
        /// <summary>
        /// Picks the log directory in LogFilePath. The default is Other.
        /// </summary>
        public enum LogSystemType
        {
            POS = 0,
            PrintCenter = 1,
            API = 2,
            ServiceMonitor = 3,
            Other = 4,
        }
        private static LogSystemType _systemType = LogSystemType.Other;
        public static LogSystemType SystemType
        {
            get
            {
                return LogUtil._systemType;
            }
            // The appenders must be rebuilt here because each one copies its file path from
            // LogFilePath when it is created.
            set
            {
                LogUtil._systemType = value;

                //设置了系统的LOG编号之后 重新启用一次LOG
                LogUtil.SetLogger();
            }
        }

        /// <summary>
        /// Rebuilds all three loggers' appenders from scratch. The main logger gets all four
        /// levels, so calling this after ReloadLogConfig undoes any levels that call turned off.
        /// </summary>
        public static void SetLogger()
        {
            LogUtil.SetBizLogger();
            LogUtil.SetPrintLogger();
            LogUtil.ReloadLogConfig(true, true, true);
        }

        /// <summary>
        /// BIZ日志文件
        /// </summary>
        private static void SetBizLogger()
        {
            // ILog only exposes ILogger, so it is cast to the Hierarchy Logger to get at appender
            // management. Removing appenders first keeps repeated calls from stacking duplicate
            // file writers.
            Logger bizRoot = (Logger)_bizLogger.Logger;
            bizRoot.RemoveAllAppenders();

            IAppender bizInfoLog = CreateBizInfoAppender();
            bizRoot.AddAppender(bizInfoLog);
        }

        private static void SetPrintLogger()
        {
            Logger printRoot = (Logger)_printLogger.Logger;
            printRoot.RemoveAllAppenders();

            IAppender printInfoLog = CreateInfoPrintAppender();
            printRoot.AddAppender(printInfoLog);
        }

        /// <summary>
        /// Clears the class logger's appenders and adds one appender per enabled level. Each
        /// appender's filter passes only its own levels, so every level goes to its own file.
        /// </summary>
        private static void EnabledLogger(bool enabledError, bool enabledDebug, bool enabledInfo, bool enabledWarn)
        {
            Logger lgOwner = (Logger)_log.Logger;
            {
                lgOwner.RemoveAllAppenders();
                if (enabledError)
                {
                    IAppender errorLog = CreateErrorLog();//错误
                    lgOwner.AddAppender(errorLog);
                }

                if (enabledDebug)
                {
                    IAppender traceLog = CreateTraceLog(); //追踪
                    lgOwner.AddAppender(traceLog);
                }

                if (enabledInfo)
                {
                    IAppender infoLog = CreateInfoLog(); //消息
                    lgOwner.AddAppender(infoLog);
                }

                if (enabledWarn)
                {
                    IAppender warnLog = CreateWarnLog();//警告
                    lgOwner.AddAppender(warnLog);
                }
            }

        }

        /// <summary>
        /// Error and Fatal logging cannot be turned off through this method, because it always
        /// passes true for enabledError.
        /// </summary>
        public static void ReloadLogConfig(bool enabledDebug, bool enabledInfo, bool enabledWarn)
        {
            EnabledLogger(true, enabledDebug, enabledInfo, enabledWarn);
        }
        private static IAppender CreateErrorLog()
        {
            // StaticLogFileName is false, so File is only a directory prefix and the file name
            // comes from DatePattern: the yyyyMMdd date followed by "_error.txt". Composite mode
            // rolls on both date change and 1024MB size, keeping up to 100 size backups.
            // PreserveLogFileNameExtension places the backup number before ".txt". MinimalLock
            // opens the file only for each write.
            var ap = new RollingFileAppender
            {
                AppendToFile = true,
                File = LogFilePath(),
                ImmediateFlush = true,
                LockingModel = new FileAppender.MinimalLock(),
                Name = "ErrorLog",
                DatePattern = "yyyyMMdd'_error.txt'",
                StaticLogFileName = false,
                MaxSizeRollBackups = 100,
                MaximumFileSize = "1024MB",
                RollingStyle = RollingFileAppender.RollingMode.Composite,
                PreserveLogFileNameExtension = true
            };
            // The range Error to Fatal sends both levels to this file. The other appenders each
            // pass a single level.
            LevelRangeFilter filter = new LevelRangeFilter();
            filter.LevelMax = Level.Fatal;
            filter.LevelMin = Level.Error;
            filter.ActivateOptions();
            ap.AddFilter(filter);
            // The pattern prints the timestamp and level in brackets before the message, e.g.
            // "[time][ERROR]message".
            var layout = new PatternLayout("[%d][%p]%message%newline");
            ap.Layout = layout;
            ap.ActivateOptions();
            return ap;
        }

        /// <summary>
        /// INFO日志
        /// </summary>
        private static IAppender CreateInfoLog()
        {
            var ap = new RollingFileAppender
            {
                AppendToFile = true,
                File = LogFilePath(),
                ImmediateFlush = true,
                LockingModel = new FileAppender.MinimalLock(),
                Name = "InfoLog",
                DatePattern = "yyyyMMdd'_info.txt'",
                StaticLogFileName = false,
                MaxSizeRollBackups = 100,
                MaximumFileSize = "1024MB",
                RollingStyle = RollingFileAppender.RollingMode.Composite,
                PreserveLogFileNameExtension = true
            };
            LevelRangeFilter filter = new LevelRangeFilter();
            filter.LevelMax = Level.Info;
            // Min and max are both Info, so Warn and Error messages do not land in the info file
            // even though they rank above Info.
            filter.LevelMin = Level.Info;
            filter.ActivateOptions();
            ap.AddFilter(filter);
            var layout = new PatternLayout("[%d][%p]%message%newline");
            ap.Layout = layout;
            ap.ActivateOptions();
            return ap;
        }

        /// <summary>
        /// WARN日志
        /// </summary>
        private static IAppender CreateWarnLog()
        {
            var ap = new RollingFileAppender
            {
                AppendToFile = true,
                File = LogFilePath(),
                ImmediateFlush = true,
                LockingModel = new FileAppender.MinimalLock(),
                Name = "WarnLog",
                DatePattern = "yyyyMMdd'_warn.txt'",
                StaticLogFileName = false,
                MaxSizeRollBackups = 100,
                MaximumFileSize = "1024MB",
                RollingStyle = RollingFileAppender.RollingMode.Composite,
                PreserveLogFileNameExtension = true
            };
            LevelRangeFilter filter = new LevelRangeFilter();
            // Only Warn passes this filter.
            filter.LevelMax = Level.Warn;
            filter.LevelMin = Level.Warn;
            filter.ActivateOptions();
            ap.AddFilter(filter);
            var layout = new PatternLayout("[%d][%p]%message%newline");
            ap.Layout = layout;
            ap.ActivateOptions();
            return ap;
        }


        private static IAppender CreateTraceLog()
        {
            var ap = new RollingFileAppender
            {
                AppendToFile = true,
                File = LogFilePath(),
                ImmediateFlush = true,
                LockingModel = new FileAppender.MinimalLock(),
                Name = "TraceLog",
                DatePattern = "yyyyMMdd'_debug.txt'",
                StaticLogFileName = false,
                MaxSizeRollBackups = 100,
                MaximumFileSize = "1024MB",
                RollingStyle = RollingFileAppender.RollingMode.Composite,
                PreserveLogFileNameExtension = true
            };
            LevelRangeFilter filter = new LevelRangeFilter();
            // Only Debug passes this filter. Messages below Debug never reach any of these files.
            filter.LevelMax = Level.Debug;
            filter.LevelMin = Level.Debug;
            filter.ActivateOptions();
            ap.AddFilter(filter);
            var layout = new PatternLayout("[%d][%p]%message%newline");
            ap.Layout = layout;
            ap.ActivateOptions();
            return ap;
        }

        private static IAppender CreateBizInfoAppender()
        {
            var ap = new RollingFileAppender
            {
                AppendToFile = true,
                File = LogFilePath(),
                ImmediateFlush = true,
                LockingModel = new FileAppender.MinimalLock(),
                Name = "BizInfologger",
                DatePattern = "yyyyMMdd'_biz.txt'",
                StaticLogFileName = false,
                MaxSizeRollBackups = 100,
                MaximumFileSize = "1024MB",
                RollingStyle = RollingFileAppender.RollingMode.Composite,
                PreserveLogFileNameExtension = true
            };
            LevelRangeFilter filter = new LevelRangeFilter();
            filter.LevelMax = Level.Info;
            filter.LevelMin = Level.Info;
            filter.ActivateOptions();
            ap.AddFilter(filter);
            // This layout and the print layout leave out %p, so biz and print lines carry only the
            // timestamp and the message.
            var layout = new PatternLayout("[%d]%message%newline");
            ap.Layout = layout;
            ap.ActivateOptions();
            return ap;
        }

        private static IAppender CreateInfoPrintAppender()
        {
            var ap = new RollingFileAppender
            {
                AppendToFile = true,
                File = LogFilePath(),
                ImmediateFlush = true,
                LockingModel = new FileAppender.MinimalLock(),
                Name = "PrintInfologger",
                DatePattern = "yyyyMMdd'_print.txt'",
                StaticLogFileName = false,
                MaxSizeRollBackups = 100,
                MaximumFileSize = "1024MB",
                RollingStyle = RollingFileAppender.RollingMode.Composite,
                PreserveLogFileNameExtension = true
            };
            LevelRangeFilter filter = new LevelRangeFilter();
            filter.LevelMax = Level.Info;
            filter.LevelMin = Level.Info;
            filter.ActivateOptions();
            ap.AddFilter(filter);
            var layout = new PatternLayout("[%d]%message%newline");
            ap.Layout = layout;
            ap.ActivateOptions();
            return ap;
        }



        /// <summary>
        /// The returned paths are relative and use backslash separators. ServiceMonitor and Other
        /// share "Log\\".
        /// </summary>
        private static string LogFilePath()
        {
            switch (_systemType)
            {
                case LogSystemType.API:
                    return "..\\..\\Logs\\Service\\";
                case LogSystemType.POS:
                    return "..\\Logs\\POS\\";
                case LogSystemType.PrintCenter:
                    return "..\\Logs\\KitPrt\\";
                case LogSystemType.ServiceMonitor:
                    return "Log\\";
                case LogSystemType.Other:
                default:
                    return "Log\\";
            }

        }




        /// <summary>
        /// These static initializers run before the static constructor body, so the loggers exist
        /// when SetNoConfigDefaultLog configures levels for them.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(LogUtil));
        private static readonly ILog _bizLogger = LogManager.GetLogger("Biz");
        private static readonly ILog _printLogger = LogManager.GetLogger("Print");

        static LogUtil()
        {
            LogUtil.SetNoConfigDefaultLog();
        }

        /// <summary>
        /// The XML sets the root and "Biz" levels to DEBUG and adds no appenders. additivity false
        /// stops Biz messages from also flowing up to root appenders.
        /// </summary>
        private static void SetNoConfigDefaultLog()
        {
            string loginfo = @"
<log4net>
    <root>
        <level value=""DEBUG"" />
    </root>
    <logger name=""Biz"" additivity=""false"">
        <level value=""DEBUG"" />
    </logger>
</log4net>
    ";
            var xml = new XmlDocument();
            xml.LoadXml(loginfo);
            // Configure applies the XML to the default repository, which is the one
            // LogManager.GetLogger used for the three loggers above.
            XmlConfigurator.Configure(xml.DocumentElement);
        }

        /// <summary>
        /// Forces every existing logger in every repository to Debug. After logging a failure, it
        /// rethrows so the caller still sees the error.
        /// </summary>
        public static void OpenAllLogFile()
        {
            try
            {
                foreach (var repository in LogManager.GetAllRepositories())
                {
                    foreach (Logger logger in repository.GetCurrentLoggers().OfType<Logger>())
                    {
                        logger.Level = Level.Debug;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("设置日志级别出错",ex);
                throw;
            }
        }


        //开始删除多余的日志文件
        private static bool _isStartDeleteLogFiles = false;
        /// <summary>
        /// reserveDay is the age in days after which files are removed. With 7, a file whose
        /// creation time is more than 7 days before now is deleted. The loop has no exit, so the
        /// returned task never completes. Later calls return at once because of the flag.
        /// </summary>
        public async static Task StartDeleteLogFiles(int reserveDay)
        {
            if (_isStartDeleteLogFiles == true) { return; }
            _isStartDeleteLogFiles = true;
            while (true)
            {
                try
                {
                    // The first scan happens 60000 ms (one minute) after start. Each later scan
                    // follows a 7200000 ms (two hour) wait.
                    await Task.Delay(1000 * 60 * 1);
                    foreach (var repository in LogManager.GetAllRepositories())
                    {
                        try
                        {
                            foreach (Logger logger in repository.GetCurrentLoggers().OfType<Logger>())
                            {
                                // Repository.GetAppenders lists the appenders of the whole
                                // repository, so the same appenders are visited again for each
                                // logger.
                                var appenderArray = logger.Repository.GetAppenders();
                                if (appenderArray != null && appenderArray.Length > 0)
                                {
                                    foreach (var appender in appenderArray)
                                    {
                                        if (appender is log4net.Appender.FileAppender)
                                        {
                                            log4net.Appender.FileAppender fileAppender = appender as log4net.Appender.FileAppender;
                                            if (!string.IsNullOrWhiteSpace(fileAppender.File))
                                            {
                                                System.IO.FileInfo file = new System.IO.FileInfo(fileAppender.File);
                                                // Every file in the appender's directory is
                                                // considered, not only files that appender wrote.
                                                List<System.IO.FileInfo> files = file.Directory.GetFiles().ToList();
                                                // Files ending in "_biz.txt" are never deleted,
                                                // whatever their age.
                                                var files2delete = files.FindAll(x => x.Name.EndsWith("_biz.txt") == false && x.CreationTime.AddDays(reserveDay) < System.DateTime.Now);
                                                foreach (var item in files2delete)
                                                {
                                                    // A file that cannot be deleted is skipped silently
                                                    // and tried again on the next scan.
                                                    try
                                                    {
                                                        item.Delete();
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catching errors per repository lets one failing repository leave the
                            // scan of the others running.
                            LogUtil.Error("删除日志文件错误！", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.Error("删除日志文件错误！", ex);
                }
                // This wait also follows a failed scan, so errors do not cause a tight retry loop.
                await Task.Delay(1000 * 60 * 60 * 2);
            }
        }

        public static void Debug(string message)
        {
            // Checking the level first avoids building the record when Debug is off.
            if (_log.IsDebugEnabled)
            {
                _log.Debug(CreateRecord(message, "Debug"));
            }
        }

        /// <summary>
        /// 进向量测试的时候，加上这个日志，为了使用方便。
        /// </summary>
        public static void TempDebug(string message)
        {
            // The fixed prefix marks these lines so they can be told apart from regular Debug
            // output.
            LogUtil.Debug("【临时问题分析日志】" + message);
        }

        /// <summary>
        /// 日志记录器是否活动；
        /// </summary>
        public static bool IsDebugEnabled
        {
            get
            {
                return _log.IsDebugEnabled;
            }
        }

        public static void Info(string message)
        {
            if (_log.IsInfoEnabled)
            {
                _log.Info(CreateRecord(message, "Info"));
            }
        }

        /// <summary>
        /// 警告日志；
        /// </summary>
        public static void Warn(string message)
        {
            if (_log.IsWarnEnabled)
            {
                _log.Warn(CreateRecord(message, "Warn"));
            }
        }

        public static void Error(string message)
        {
            if (_log.IsErrorEnabled)
            {
                _log.Error(CreateRecord(message, "Error"));
            }
        }

        /// <summary>
        /// ex must not be null, because ToString is called on it before the record is built.
        /// </summary>
        public static void Error(Exception ex, string message)
        {
            if (_log.IsErrorEnabled)
            {
                // The message and exception text are joined with no separator, e.g. "failed" and
                // "System.Exception: x" give "failedSystem.Exception: x".
                _log.Error(CreateRecord(message, "Error", ex.ToString()));
            }
        }

        public static void Error(string message, Exception ex)
        {
            if (_log.IsErrorEnabled)
            {
                _log.Error(CreateRecord(message, "Error", ex.ToString()));
            }
        }

        /// <summary>
        /// A null message writes nothing, but an empty one is still logged. A non-blank module is
        /// wrapped in 【】 before the message, e.g. module "Order" and "saved" give "【Order】saved".
        /// </summary>
        public static void WriteBizLog(string message, string module)
        {
            if (message != null)
            {
                if (!string.IsNullOrWhiteSpace(module))
                {
                    message = "【" + module + "】" + message;
                }
                _bizLogger.Info(message);
            }
        }


        /// <summary>
        /// Blank or whitespace messages are dropped. Any other PrintLogEnum value is logged with no
        /// prefix.
        /// </summary>
        public static void WritePrintLog(string message, PrintLogEnum printLog)
        {
            if (string.IsNullOrWhiteSpace(message) == false)
            {
                switch (printLog)
                {
                    case PrintLogEnum.Add:
                        message = "【Add】" + message;
                        break;
                    case PrintLogEnum.Print:
                        message = "【Print】" + message;
                        break;
                    case PrintLogEnum.Printer:
                        message = "【Printer】" + message;
                        break;
                    case PrintLogEnum.Error:
                        message = "【Error】" + message;
                        break;
                    default:
                        break;
                }

                // Exceptions from the print logger are swallowed, so a logging failure never
                // reaches the caller.
                try
                {
                    _printLogger.Info(message);
                }
                catch (Exception)
                {
                    //Log时 不报异常
                }
            }
        }


        public static void WriteBizLog(string message)
        {
            // Passing an empty module means no prefix is added.
            WriteBizLog(message, string.Empty);
        }

        /// <summary>
        /// The result is msg with exceptionTxt appended directly. With the default empty
        /// exceptionTxt, it is just msg.
        /// </summary>
        private static string CreateRecord(string msg, string logType, string exceptionTxt = "")
        {
            return msg + exceptionTxt;
        }
    }
}
