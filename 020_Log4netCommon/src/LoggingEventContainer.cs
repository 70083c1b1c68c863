/*
 * Carries one log entry across the WCF boundary as a data contract. It is filled either from a
 * log4net LoggingEvent or from explicit values, while the descriptive properties such as scope,
 * object, method and timing data are left for the caller to set. Only members marked DataMember
 * are serialized.
 */
namespace Log4net.Common
{
    using System;
    using System.Runtime.Serialization;
    using log4net.Core;

    [DataContractAttribute(Namespace="http://www.bellatia.at/contracts/2008/04/")]
    public class LoggingEventContainer
    {
        #region Fields...
        /// <summary>
        /// Backing fields for the serialized properties; the constructors write some directly and
        /// others through their properties, with the same result.
        /// </summary>
        private string _UserId;
        private DateTime timestamp;
        private string logLevel;
        private string logger;
        private string message;
        private string identity;
        private string domain;
        private string threadName;
        private string exception;
        #endregion

        #region Constructors...
        public LoggingEventContainer()
        {
        }

        /// <summary>
        /// Flattens the log4net event into plain strings so it can be serialized. The message goes
        /// through ToString, so MessageObject must not be null. Only the exception's Message text
        /// is kept, not its type or stack trace.
        /// </summary>
        public LoggingEventContainer(LoggingEvent logevent)
        {
            Domain = logevent.Domain;
            Identity = logevent.Identity;
            Message = logevent.MessageObject.ToString();
            logger = logevent.LoggerName;
            logLevel = logevent.Level.Name;
            timestamp = logevent.TimeStamp;
            ThreadName = logevent.ThreadName;
            Exception = logevent.ExceptionObject != null ? logevent.ExceptionObject.Message : null;
            LoggerName = logevent.LoggerName;
        }

        /// <summary>
        /// Fills the same core fields from explicit values; UserId and all descriptive properties
        /// stay at their defaults.
        /// </summary>
        public LoggingEventContainer(string _domain, string _identity, long userId, string _message, string _logger, string _logLevel, DateTime _timestamp, string _threadName, string _exception)
        {
            Domain = _domain;
            Identity = _identity;
            Message = _message;
            logger = _logger;
            logLevel = _logLevel;
            timestamp = _timestamp;
            ThreadName = _threadName;
            Exception = _exception;
        }
        #endregion

        #region Properties...

        /// <summary>
        /// Has no DataMember attribute, so the value stays local and is not sent with the entry.
        /// </summary>
        public string Address { get; set; }

        [DataMember]
        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        [DataMember]
        public string Identity
        {
            get { return identity; }
            set { identity = value; }
        }

        [DataMember]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        [DataMember]
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        [DataMember]
        public string LoggerName
        {
            get { return logger; }
            set { logger = value; }
        }

        [DataMember]
        public string LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }

        [DataMember]
        public DateTime Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }

        [DataMember]
        public string ThreadName
        {
            get { return threadName; }
            set { threadName = value; }
        }

        [DataMember]
        public string Exception
        {
            get { return exception; }
            set { exception = value; }
        }

        [DataMember]
        public string ScopeName { get; set; }

        [DataMember]
        public string ProcessId { get; set; }

        [DataMember]
        public string UserIP { get; set; }

        [DataMember]
        public string ObjectType { get; set; }

        /// <summary>
        /// Being a long, it reads 0 when never set, so a key of 0 cannot be told apart from no key.
        /// </summary>
        [DataMember]
        public long ObjectKey { get; set; }

        [DataMember]
        public string ObjectState { get; set; }

        /// <summary>
        /// object data like field-data
        /// </summary>
        [DataMember]
        public string ObjectData { get; set; }

        /// <summary>
        /// Methodname like Load
        /// </summary>
        [DataMember]
        public string MethodName { get; set; }

        /// <summary>
        /// Classname like CustomerBD, Materialnumber
        /// </summary>
        [DataMember]
        public string ClassName { get; set; }

        [DataMember]
        public string LogType { get; set; }

        [DataMember]
        public string DurationTime { get; set; }

        [DataMember]
        public string MachinName { get; set; }
        #endregion
    }
}
