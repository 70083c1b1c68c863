/*
 * Holds one SecurityLogger, created along with the class, and returns that same object as both the
 * database logger and the file logger.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Common
{
  public static  class SecurityLoggerFactory
    {

      static SecurityLogger _logger = new SecurityLogger();
        public static IDbLogger DbLogger
        {
            get { return _logger; }
        }
        public static IFileLogger FileLogger
        {
            get { return _logger; }
        }
    }
}
