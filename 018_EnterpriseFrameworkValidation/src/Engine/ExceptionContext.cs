/*
 * Pairs an exception with a policy: throw it, or count it as false or true.
 */
using System;

namespace EnterpriseFramework.Validation.Engine
{
    public enum ExceptionPolicy
    {
        Throw,
        AsFalse,
        AsTrue
    }

    public class ExceptionContext
    {
        public ExceptionPolicy Policy { get; set; }
        public Exception Exception { get; set; }
    }
}
