/*
 * Sends the application's log calls through one background thread into a log4net file that rolls
 * over by size. The constructor configures the root of the log4net hierarchy with a rolling file
 * appender wrapped in an async appender, then stores a logger named "File" in a static field. Each
 * logging method wraps its text in a queue item for its level and adds it to a static
 * BlockingQueue, which is created on first use. The queue's worker thread takes items in the order
 * they were added, and each item calls the matching level method on the logger it captured. Error
 * and Fatal text is prefixed with the authenticated user's name when there is one.
 */
using System;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Core;
using log4net.Repository.Hierarchy;
using System.Threading;
using Common.Logging.LoggingQueues;
using EnterpriseFramework.Security;

namespace Common.Logging
{
    internal class Log4NetLogger :  IRendanixLogger
    {
        /// <summary>
        /// Shared by all instances and created by the first logging call, so the worker thread
        /// starts when logging begins rather than when the logger is constructed.
        /// </summary>
        private static BlockingQueue _queue;
        /// <summary>
        /// Reassigned by every constructor run; each queue item keeps the logger value that was
        /// current when the item was created.
        /// </summary>
        private static ILog _logger;
       
        public Log4NetLogger()
        {
            Hierarchy h = (Hierarchy)LogManager.GetRepository();

            PatternLayout patternLayout = new PatternLayout();

            // Each line holds the date, the thread in brackets, the level left-aligned in five
            // columns, the logger name, then the message and a newline.
            patternLayout.ConversionPattern = "%d [%t] %-5p %c - %m%n";
            patternLayout.ActivateOptions();




            RollingFileAppender roller = new RollingFileAppender();
            roller.Name = "File";
            roller.AppendToFile = true;
            // The file is named after the app domain's friendly name inside a relative Logging
            // folder, e.g. Logging/MyApp.exe.log.
            roller.File = string.Format(@"Logging/{0}.log", AppDomain.CurrentDomain.FriendlyName); 
            roller.Layout = patternLayout;

            // Rolling is by size only: when the active file reaches 1MB it becomes a numbered
            // backup, and at most five backups are kept. StaticLogFileName keeps the active file
            // under the same name.
            roller.MaximumFileSize = "1MB";
            roller.MaxSizeRollBackups = 5;
            roller.DatePattern = "yyyy-MM-dd HH:mm:ss.fff";
            roller.RollingStyle = RollingFileAppender.RollingMode.Size;
            roller.StaticLogFileName = true;
            roller.ActivateOptions();

            AsyncAppender asyn = new AsyncAppender();
            asyn.AddAppender(roller);
            asyn.ActivateOptions();
            // The rolling appender is attached only through this wrapper on the root, so every
            // logger in the hierarchy writes to it.
            h.Root.AddAppender(asyn);


            // Because of the Info threshold on the root, Debug items are still queued and handed
            // to the logger but produce no output unless this level is lowered.
            h.Root.Level = Level.Info;
            h.Configured = true;
            // Only the root has appenders, so the name matters just as the %c value printed in
            // each line.
            _logger = LogManager.GetLogger("File");
        }

        private string ExtendMessage(string message)
        {
            if(LoginCredential.CurrentLogin != null && LoginCredential.CurrentLogin .IsAuthenticated)
            {
                string user = LoginCredential.CurrentLogin.User.QualifiedName.Replace("/", "__").Replace(@"\", "__").Replace("<", "__").Replace(">", "__").Replace(":", "__").Replace(@"""", "__").Replace("|", "__").Replace("?", "__").Replace("*", "__");
                return string.Format("DetectedUser:{0}=>{1}", user, message);
            }

            return message;
        }

        

        #region IRendanixLogger Members

        /// <summary>
        /// The message is turned into text with ToString before it is queued, so a null message
        /// throws in the caller's thread and nothing is queued.
        /// </summary>
        public void Debug(object message)
        {
            if(_queue == null) _queue = new BlockingQueue();
            _queue.Enqueue(new DebugQueueItem(message.ToString(), _logger));
        }

        /// <summary>
        /// The two-argument forms queue the message and the exception text as two separate items,
        /// message first. The worker writes them in that order, but entries from other threads can
        /// fall between them.
        /// </summary>
        public void Debug(object message, Exception exception)
        {
            if (_queue == null) _queue = new BlockingQueue();
            _queue.Enqueue(new DebugQueueItem(message.ToString(), _logger));
            _queue.Enqueue(new DebugQueueItem(exception.ToString(), _logger));
        }

        public void Error(object message)
        {
            if (_queue == null) _queue = new BlockingQueue();
            _queue.Enqueue(new ErrorQueueItem(ExtendMessage(message.ToString()), _logger));
        }

        public void Error(object message, Exception exception)
        {
            if (_queue == null) _queue = new BlockingQueue();
            _queue.Enqueue(new ErrorQueueItem(ExtendMessage(message.ToString()), _logger));
            _queue.Enqueue(new ErrorQueueItem(ExtendMessage(exception.ToString()), _logger));
        }

        public void Fatal(object message)
        {
            if (_queue == null) _queue = new BlockingQueue();
            _queue.Enqueue(new FatalQueueItem(ExtendMessage(message.ToString()), _logger));
        }

        public void Fatal(object message, Exception exception)
        {
            if (_queue == null) _queue = new BlockingQueue();
            _queue.Enqueue(new FatalQueueItem(ExtendMessage(message.ToString()),_logger));
            _queue.Enqueue(new FatalQueueItem(ExtendMessage(exception.ToString()), _logger));
        }

        public void Info(object message)
        {
            if (_queue == null) _queue = new BlockingQueue();
            _queue.Enqueue(new InfoQueueItem(message.ToString(),_logger));
        }

        public void Info(object message, Exception exception)
        {
            if (_queue == null) _queue = new BlockingQueue();
            _queue.Enqueue(new InfoQueueItem(message.ToString(), _logger));
            _queue.Enqueue(new InfoQueueItem(exception.ToString(), _logger));
        }

        public void Warn(object message)
        {
            if (_queue == null) _queue = new BlockingQueue();
            _queue.Enqueue(new WarnQueueItem(message.ToString(), _logger));
        }

        public void Warn(object message, Exception exception)
        {
            if (_queue == null) _queue = new BlockingQueue();
            _queue.Enqueue(new WarnQueueItem(message.ToString(), _logger));
            _queue.Enqueue(new WarnQueueItem(exception.ToString(), _logger));
        }

        #endregion
    }

    /// <summary>
    /// Has a single consumer: the constructor starts a background thread that writes items in the
    /// order they were added. Being a background thread, it does not keep the process alive, so
    /// items still queued at exit may never be written.
    /// </summary>
    public class BlockingQueue
    {
        /// <summary>
        /// A default BlockingCollection is backed by a FIFO queue with no capacity bound, so Add
        /// never blocks the logging caller.
        /// </summary>
        readonly System.Collections.Concurrent.BlockingCollection<Logging.LoggingQueues.QueueItem> _queue;  
        public BlockingQueue()  
        {  
          _queue = new System.Collections.Concurrent.BlockingCollection<Logging.LoggingQueues.QueueItem>() ;  
          Thread thread = new Thread(OnStart);  
          thread.IsBackground = true;  
          thread.Start();  
        }  
        public void Enqueue(Logging.LoggingQueues.QueueItem item)  
        {  
          _queue.Add(item);  
        }  
        void OnStart()  
       {  
            while (true)
            {
                Logging.LoggingQueues.QueueItem item = null;
                
                // With an infinite timeout, TryTake waits until an item arrives, so the endless
                // loop idles instead of spinning.
                if (_queue.TryTake(out item, Timeout.Infinite))
                    item.WriteToLog();
                       
                
            }
        } 
    }
}
