/*
 * Remoting context attribute for a ContextBoundObject class: each new instance gets a context
 * holding TracingProperty. GetPropertiesForNewContext adds that property, and GetObjectSink wraps
 * the next message sink in a TracingAspect.
 */
using System;

using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Activation;

namespace Common.Aspect
{
    public class TracingProperty : IContextProperty,
        IContributeObjectSink
    {
        public IMessageSink GetObjectSink(MarshalByRefObject o, IMessageSink next)
        {
            return new TracingAspect(next);
        }
        public string Name
        {
            get { return "CallTracingProperty"; }
        }
        public void Freeze(Context newContext) { }
        /// <summary>
        /// Any new context is accepted, and Freeze does nothing, so the property never blocks
        /// context creation.
        /// </summary>
        public bool IsNewContextOK(Context newCtx)
        {
            return true;
        }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public class TracingAttribute : ContextAttribute
    {
        public TracingAttribute() : base("CallTracing") { }
        public override void GetPropertiesForNewContext(IConstructionCallMessage ccm)
        {
            ccm.ContextProperties.Add(new TracingProperty());
        }
    }
}
