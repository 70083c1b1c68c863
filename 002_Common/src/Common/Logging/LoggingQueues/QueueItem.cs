/*
 * Base for the log entries of each level: it holds the text and the logger captured when the item
 * is queued, and each subclass does the actual write in WriteToLog.
 */
using log4net;

namespace Common.Logging.LoggingQueues
{
    public abstract class QueueItem
    {
        protected string Message { get; set; }
        protected ILog Logger { get; set; }

        public QueueItem(string message, ILog logger)
        {
            Logger = logger;
            Message = message;
        }

        public  abstract void WriteToLog();
    }
}
