/*
 * Defines the WCF service contract through which clients send log entries singly or in batches,
 * ask whether logging is active for a scope, read the service version, and fetch the AspectFilter
 * that decides which types get logged.
 */
namespace Log4net.Common
{
    using System;
    using System.ServiceModel;
    using System.Collections.Generic;

    using EnterpriseFramework.Security;
    using WcfUtils;

    [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
    public interface ILog4netWcfAppender
    {
        [OperationContract()]
        Version GetServiceVersion();

        [OperationContract(Name = "AppendLoggingEvent")]
        void Append(LoggingEventContainer loggingEvent);

        /// <summary>
        /// C# allows the two Append overloads, but WCF needs a distinct operation name for each,
        /// which these Name values supply.
        /// </summary>
        [OperationContract(Name = "AppendLoggingEvents")]
        void Append(List<LoggingEventContainer> loggingEvents);

        [OperationContract(Name = "IsLogServiceActive")]
        bool IsLogServiceActive(string ScopeName);

        [OperationContract(Name = "GetAspectFilterSetting")]
        AspectFilter GetAspectFilterSetting(ServiceContext serverContext);
    }
}
