/*
 * A remoting message sink in a chain that writes Trace lines around method calls and forwards
 * every message unchanged. Synchronous calls get "<Type>.<Method> is Started" before forwarding,
 * then "Completed" or "failed: <message>" from the returned message's Exception. Messages that are
 * not method calls pass through untraced.
 */
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;

namespace Common.Aspect
{
    /// <summary>
    /// Message sink that traces each call made on a traced object, then hands the call on to the
    /// next sink.
    /// </summary>
    public class TracingAspect : IMessageSink
    {
        private readonly IMessageSink _nextSink;

        public TracingAspect(IMessageSink next)
        {
            _nextSink = next;
        }

        public IMessageSink NextSink
        {
            get { return _nextSink; }
        }

        public IMessage SyncProcessMessage(IMessage msg)
        {
            var call = msg as IMethodCallMessage;
            // Built once and reused, so the start and end lines of a call carry the same prefix.
            string traceMessage = call == null ? null : string.Format("{0}.{1} is", call.MethodBase.DeclaringType.Name, call.MethodName);
            if (call != null)
                Trace.WriteLine(traceMessage + " Started");
            // A call that fails inside the chain comes back as a return message carrying an
            // Exception rather than being thrown here, which is why failure is read from the
            // result.
            IMessage result = _nextSink.SyncProcessMessage(msg);
            if (call != null)
            {
                var ret = result as IMethodReturnMessage;
                Trace.WriteLine(traceMessage + (ret != null && ret.Exception != null ? " failed: " + ret.Exception.Message : " Completed"));
            }
            return result;
        }

        public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
        {
            var call = msg as IMethodCallMessage;
            if (call != null)
                Trace.WriteLine(string.Format("{0}.{1} is Started", call.MethodBase.DeclaringType.Name, call.MethodName));
            // Only Started is traced, because the reply reaches replySink later and this sink does
            // not wrap it.
            return _nextSink.AsyncProcessMessage(msg, replySink);
        }
    }
}
