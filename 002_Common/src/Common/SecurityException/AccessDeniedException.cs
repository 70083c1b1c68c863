/*
 * Exception that records the name of the service that was denied. The one-argument constructor
 * keeps the base default message.
 */
using System;

namespace Common.SecurityException
{
    public class AccessDeniedException: Exception
    {
        public string ServiceName { get; set; }

        public AccessDeniedException(string serviceName)
        {
            ServiceName = serviceName;
        }

        public AccessDeniedException(string serviceName,string message)
            : base(message)
        {
            ServiceName = serviceName;
        }
    }
}
