/*
 * Empty base class that makes derived proxies context-bound objects carrying the Tracing attribute
 * from Common.Aspect.
 */
using System;
using System.ServiceModel;
using System.Transactions;
using Common.Aspect;
using System.Runtime.Remoting.Messaging;

namespace Common.Proxy
{
    [Tracing()]
    public class ProxyBase :ContextBoundObject
    {
       
    }
}
