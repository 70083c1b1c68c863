/*
 * Static logging facade that forwards each level's messages to one shared Log4NetLogger, and only
 * when that level is enabled in RendanixLog.Configuartion. Each method reads its level flag before
 * touching Logger, so a disabled level costs only that check.
 */
namespace Common
{
    using System;
    using Common.Logging;

    public class LogHandler
    {
        /// <summary>
        /// Created on first use through Logger and kept for the life of the process.
        /// </summary>
        private static Log4NetLogger log4NetLogger;

        

        /// <summary>
        /// Lazy: the first call at an enabled level creates the logger, so it is never built while
        /// every level is off.
        /// </summary>
        private static IRendanixLogger Logger
        {
            get
            {
                if (log4NetLogger == null)
                    log4NetLogger = new Log4NetLogger();
                return log4NetLogger;
            }
        }

        public static void Debug(object message)
        {
            // The enabled check is made per call, so changes to the configuration apply to the
            // next message.
            if (RendanixLog.Configuartion.LogLevels.Debug.Enabled)
            Logger.Debug(message);
        }

        public static void Debug(object message, Exception exception)
        {
            if (RendanixLog.Configuartion.LogLevels.Debug.Enabled)
                Logger.Debug(message, exception);
        }

        public static void Error(object message)
        {
            if (RendanixLog.Configuartion.LogLevels.Error.Enabled)
                Logger.Error(message);
        }

        public static void Error(object message, Exception exception)
        {
            if (RendanixLog.Configuartion.LogLevels.Error.Enabled)
                Logger.Error(message, exception);
        }

        public static void Fatal(object message)
        {
            if (RendanixLog.Configuartion.LogLevels.Fatal.Enabled)
                Logger.Fatal(message);
        }

        public static void Fatal(object message, Exception exception)
        {
            if (RendanixLog.Configuartion.LogLevels.Fatal.Enabled)
                Logger.Fatal(message, exception);
        }

        public static void Info(object message)
        {
            if (RendanixLog.Configuartion.LogLevels.Info.Enabled)
                Logger.Info(message);
        }

        public static void Info(object message, Exception exception)
        {
            if (RendanixLog.Configuartion.LogLevels.Info.Enabled)
                Logger.Info(message, exception);
        }

        public static void Warn(object message)
        {
            if (RendanixLog.Configuartion.LogLevels.Warn.Enabled)
                Logger.Warn(message);
        }

        public static void Warn(object message, Exception exception)
        {
            if (RendanixLog.Configuartion.LogLevels.Warn.Enabled)
                Logger.Warn(message, exception);
        }
    }
}
