/*
 * Defines the error mode used by ExceptionContext and the exception type the framework raises when
 * configuration or loading fails.
 */
using System;

namespace EnterpriseFramework.StrategyFramework
{
    public enum ExceptionMode
    {
        Throw = 0,
        Silent = 1
    }

    public class StrategyException : Exception
    {
        public StrategyException(string msg)
            :this(msg,null)
        {
        }

        public StrategyException(string msg, Exception ex)
            :base(msg,ex)
        {
        }
    }
}
