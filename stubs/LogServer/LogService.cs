// Stand-in for the remote log service (not in this code): of 020's Log4net.Common.ILog4netWcfAppender
// it serves what the library calls, the aspect filter setting it holds; the other operations refuse.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Log4net.Common;
using WcfUtils;

namespace LogServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class LogService : ILog4netWcfAppender
    {
        readonly AspectFilter _filter;

        public LogService(AspectFilter filter)
        {
            _filter = filter;
        }

        public AspectFilter GetAspectFilterSetting(ServiceContext serverContext)
        {
            return _filter;
        }

        public Version GetServiceVersion() { throw new NotSupportedException(); }
        public void Append(LoggingEventContainer loggingEvent) { throw new NotSupportedException(); }
        public void Append(List<LoggingEventContainer> loggingEvents) { throw new NotSupportedException(); }
        public bool IsLogServiceActive(string ScopeName) { throw new NotSupportedException(); }
    }
}
