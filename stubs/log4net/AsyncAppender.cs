// Stand-in for log4net's AsyncAppender, which the served log4net packages don't hold: the members
// Log4NetLogger calls (AddAppender, ActivateOptions, and being an appender). Events are fixed and
// handed to the attached appenders on a background thread, in order.
using System.Collections.Concurrent;
using System.Threading;
using log4net.Core;

namespace log4net.Appender
{
    public class AsyncAppender : ForwardingAppender
    {
        private readonly BlockingCollection<LoggingEvent> pending = new BlockingCollection<LoggingEvent>();

        public override void ActivateOptions()
        {
            base.ActivateOptions();
            var thread = new Thread(() =>
            {
                foreach (var loggingEvent in pending.GetConsumingEnumerable())
                    base.Append(loggingEvent);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            loggingEvent.Fix = FixFlags.All;
            pending.Add(loggingEvent);
        }
    }
}
