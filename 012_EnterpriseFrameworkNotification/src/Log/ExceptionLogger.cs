using System;
using log4net;

namespace EnterpriseFramework.Log
{
    /// <summary>
    /// Logs the exceptions that the notification services catch and do not pass on, at Error level
    /// through log4net, so they go wherever the program's log4net appenders write.
    /// </summary>
    public static class ExceptionLogger
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(ExceptionLogger));

        public static void Log(Exception ex)
        {
            _log.Error(ex.Message, ex);
        }
    }
}
