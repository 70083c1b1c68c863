using System;
using Common;

namespace EnterpriseFramework.Log
{
    /// <summary>
    /// Logs the exceptions that the notification services catch and do not pass on, at Error level
    /// through LogHandler.
    /// </summary>
    public static class ExceptionLogger
    {
        public static void Log(Exception ex)
        {
            LogHandler.Error(ex.Message, ex);
        }
    }
}
