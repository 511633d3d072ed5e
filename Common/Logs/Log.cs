/*
 * Wraps NLog in a static facade with six named loggers, all created once in the static
 * constructor, which also publishes the logger names as global diagnostics context items. Callers
 * choose a destination in one of two ways: by LogType, which GetLogger(LogType) maps to a logger,
 * or by logger name, which GetLogger(string) matches against the LOG_ constants. The name-based
 * Write overloads also turn the LogType into an NLog level. GetLogPaths resolves the file targets
 * of the loaded configuration into absolute paths, and Flush pushes buffered output out.
 */
using System;
using System.Collections.Generic;
using NLog;

namespace GALBEVIA.Common.Logs
{
    public static class Log
    {
        #region properties
        /// <summary>
        /// Values are distinct powers of two, but the code only compares them one at a time in
        /// switches: a LogType picks a logger in GetLogger(LogType) and, in the name-based Write
        /// overloads, a level.
        /// </summary>
        public enum LogType
        {
            Information = 2,
            Debug = 4,
            Warning = 8,
            Error = 16,
            Console = 32,
            KomisInfo = 64,

            Measure = 1,
            RequestResponse = 128
        }

        public static readonly string LOG_ERROR;
        public static readonly string LOG_DEBUG;
        public static readonly string LOG_PERF;
        public static readonly string LOG_CONSOLE;
        public static readonly string LOG_KOMISINFO;
        public static readonly string LOG_REQUESTRESPONSE;
        #endregion

        #region fields
        private static readonly ILogger _error;
        private static readonly ILogger _debug;
        private static readonly ILogger _requestResponse;
        private static readonly ILogger _performance;
        private static readonly ILogger _console;
        private static readonly ILogger _komisInfo;
        #endregion

        static Log()
        {
            LOG_ERROR = "ErrorLog";
            LOG_DEBUG = "DebugLog";
            LOG_PERF = "PerformanceLog";
            LOG_CONSOLE = "Console";
            LOG_KOMISINFO = "KomisInfo";
            LOG_REQUESTRESPONSE = "RequestResponseLog";

            // Which targets receive each logger's output is decided by the NLog configuration's
            // rules for these names.
            _error = NLog.LogManager.GetLogger(LOG_ERROR);
            _debug = NLog.LogManager.GetLogger(LOG_DEBUG);
            _requestResponse = NLog.LogManager.GetLogger(LOG_REQUESTRESPONSE);
            _performance = NLog.LogManager.GetLogger(LOG_PERF);
            _console = NLog.LogManager.GetLogger(LOG_CONSOLE);
            _komisInfo = NLog.LogManager.GetLogger(LOG_KOMISINFO);

            // These global diagnostics context items let NLog layouts refer to the logger names
            // through the gdc layout renderer.
            GlobalDiagnosticsContext.Set("LogName1",LOG_DEBUG);
            GlobalDiagnosticsContext.Set("LogName2", LOG_PERF);
            GlobalDiagnosticsContext.Set("LogName3", LOG_ERROR);
            GlobalDiagnosticsContext.Set("LogName4", LOG_REQUESTRESPONSE);
            GlobalDiagnosticsContext.Set("komis_file_log", LOG_KOMISINFO);

            GlobalDiagnosticsContext.Set("target2", LOG_CONSOLE);
        }

        #region methods
        /// <summary>
        /// The event is always written at Error level. logType only selects the logger, so Warning
        /// lands on the debug logger as an Error event.
        /// </summary>
        public static void Write(string message, LogType logType = LogType.Error)
        {
                GetLogger(logType).Error(message);
        }

        public static void Write(Exception ex, LogType logType = LogType.Error)
        {
                GetLogger(logType).Error(ex);
        }

        /// <summary>
        /// Logs the TimeSpan value itself at Info level, unlike the scoped overloads, which write
        /// "scope: N ms".
        /// </summary>
        public static void Write(TimeSpan span, LogType logType = LogType.Measure)
        {
            GetLogger(logType).Info(span);
        }

        /// <summary>
        /// For example, 1.5 seconds with scope "Load" gives "Load: 1500 ms" on the performance
        /// logger.
        /// </summary>
        public static void Write(TimeSpan span, string scope, LogType logType = LogType.Measure)
        {
                GetLogger(logType).Info($"{scope}: {span.TotalMilliseconds} ms");
        }

        public static void Write(long timeSpanInMiliseconds, string scope, LogType logType = LogType.Measure)
        {
            GetLogger(logType).Info($"{scope}: {timeSpanInMiliseconds} ms");
        }

        /// <summary>
        /// Returns the absolute path of each file target, in AllTargets order. Other targets are
        /// skipped, so the list is empty when there are no file targets.
        /// </summary>
        public static List<String> GetLogPaths()
        {
            List<String> paths = new List<string>();
            // Throws when NLog has no configuration loaded, rather than returning an empty list.
            if (NLog.LogManager.Configuration == null)
            {
                throw new Exception("Brak pliku domyślnej konfiguracji Logger-a \"nLog.config\"");
            }
            foreach (NLog.Targets.Target target in NLog.LogManager.Configuration.AllTargets)
            {
                NLog.Targets.FileTarget fileTarget = NLog.LogManager.Configuration.FindTargetByName(target.Name) as NLog.Targets.FileTarget;
                if (fileTarget != null)
                {
                    // The file name is a layout, so it is rendered against a dummy event stamped
                    // with the current time, and date-based names give the current file.
                    // Path.Combine keeps a rooted result as is and prefixes a relative one with
                    // the base directory.
                    NLog.LogEventInfo logEventInfo = new NLog.LogEventInfo { TimeStamp = DateTime.Now };
                    String filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileTarget.FileName.Render(logEventInfo)));
                    paths.Add(filePath);
                }
            }
            return paths;
        }

        /// <summary>
        /// Routes by logger name, then maps logType to a level. Console and KomisInfo fall to
        /// default here and are written as Error, unlike in the exception overload below.
        /// </summary>
        public static void Write(String logger_name, string message, LogType logType = LogType.Error)
        {
            ILogger logger = GetLogger(logger_name);

            switch (logType)
            {
                case LogType.Warning:
                    logger.Warn(message);
                    break;
                case LogType.Debug:
                    logger.Debug(message);
                    break;
                case LogType.Information:
                case LogType.Measure:
                case LogType.RequestResponse:
                    logger.Info(message);
                    break;
                case LogType.Error:
                default:
                    logger.Error(message);
                    break;
            }
        }

        /// <summary>
        /// Same routing, but Console maps to Debug and KomisInfo to Info. Error and any undefined
        /// value give Error.
        /// </summary>
        public static void Write(String logger_name, Exception ex, string message, LogType logType = LogType.Error)
        {
            ILogger logger = GetLogger(logger_name);

            switch (logType)
            {
                case LogType.Warning:
                    logger.Warn(ex, message);
                    break;
                case LogType.Debug:
                case LogType.Console:
                    logger.Debug(ex, message);
                    break;
                case LogType.Information:
                case LogType.Measure:
                case LogType.KomisInfo:
                case LogType.RequestResponse:
                    logger.Info(ex, message);
                    break;
                case LogType.Error:
                default:
                    logger.Error(ex, message);
                    break;
            }
        }

        /// <summary>
        /// Always writes an Error-level event, on the logger chosen by logType.
        /// </summary>
        public static void Write(Exception ex, string message, LogType logType = LogType.Error)
        {
                GetLogger(logType).Error(ex, message);
        }

        public static void Flush()
        {
            NLog.LogManager.Flush();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Uses ordinal, case-sensitive equality, so "debuglog" does not match LOG_DEBUG. An
        /// unknown or null name is itself reported on the error logger, and that logger is
        /// returned, so the caller's message is still written there.
        /// </summary>
        private static ILogger GetLogger(string log_name)
        {
            if (log_name == LOG_ERROR)
            {
                return _error;
            }
            else if (log_name == LOG_DEBUG)
            {
                return _debug;
            }
            else if (log_name == LOG_PERF)
            {
                return _performance;
            }
            else if (log_name == LOG_KOMISINFO)
            {
                return _komisInfo;
            }
            else if (log_name == LOG_CONSOLE)
            {
                return _console;
            }
            else if (log_name == LOG_REQUESTRESPONSE)
            {
                return _requestResponse;
            }
            else
            {
                _error.Error($"Nazwa logger :{log_name}, nie istnieje!!! ,{DateTime.Now}");
                return _error;
            }
        }

        /// <summary>
        /// Information, Debug and Warning share the debug logger. Error and any undefined value,
        /// such as (LogType)3, fall to the error logger.
        /// </summary>
        private static ILogger GetLogger(LogType logType)
        {
            switch (logType)
            {
                case LogType.Information:
                case LogType.Debug:
                case LogType.Warning:
                    return _debug;
                case LogType.Measure:
                    return _performance;
                case LogType.KomisInfo:
                    return _komisInfo;
                case LogType.Console:
                    return _console;
                case LogType.RequestResponse:
                    return _requestResponse;
                case LogType.Error:
                default:
                    return _error;
            }
        }
        #endregion


    }
}
