/*
 * Wraps a WCF service host, exposing it for opening and closing along with its address.
 */
using System;
using System.ServiceModel;

namespace EnterpriseFramework.Notification.Host
{
    public interface IServiceHost : IDisposable
    {
        ICommunicationObject Host { get; }
        Uri Address { get; }
    }
}
