/*
 * Queue item that writes its stored text at Info level to its stored log4net logger when the
 * worker thread runs it.
 */
using log4net;

namespace Common.Logging.LoggingQueues
{
    public class InfoQueueItem : QueueItem
    {
        public InfoQueueItem(string message, ILog logger)
            : base(message, logger)
        { }

        public override void WriteToLog()
        {
            base.Logger.Info(base.Message);
        }
    }
}
