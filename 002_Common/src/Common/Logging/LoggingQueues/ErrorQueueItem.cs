/*
 * Queue item that writes its stored text at Error level to its stored log4net logger when the
 * worker thread runs it.
 */
using log4net;

namespace Common.Logging.LoggingQueues
{
    public class ErrorQueueItem : QueueItem
    {
        public ErrorQueueItem(string message, ILog logger)
            : base(message, logger)
        { }

        public override void WriteToLog()
        {
            base.Logger.Error(base.Message);
        }
    }
}
