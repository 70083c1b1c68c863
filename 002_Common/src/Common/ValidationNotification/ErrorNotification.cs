/*
 * Serializable validation results. A NotificationSource collects NotificationMessage entries, each
 * pairing a field name with a message. ErrorNotification and WarningNotification add nothing
 * beyond their type, so callers tell severity apart only by the runtime type of each entry.
 */
using System;
using System.Collections.Generic;

namespace Common.ValidationNotification
{
    [Serializable]
    public class ErrorNotification: NotificationMessage
    {
        public ErrorNotification(string aFieldName, string aMessage)
            : base(aFieldName, aMessage)
        {

        }
    }

    [Serializable]
    public class NotificationSource
    {
        /// <summary>
        /// True once any entry has been added, warnings included, not only errors.
        /// </summary>
        public bool HasNotification { get { return this.NotificationLst.Count > 0; } }

        public void Add(NotificationMessage aNotification)
        {
            this.NotificationLst.Add(aNotification);
        }

        /// <summary>
        /// This is a public field, so entries added to it directly also count for HasNotification.
        /// </summary>
        public List<NotificationMessage> NotificationLst = new List<NotificationMessage>();
    }

    [Serializable]
    public class NotificationMessage
    {
        public string FieldName { get; set; }
        public string Message { get; set; }

        public NotificationMessage(string aFieldName, string aMessage)
        {
            this.FieldName = aFieldName;
            this.Message = aMessage;
            
        }
    }

    [Serializable]
    public class WarningNotification : NotificationMessage
    {
        public WarningNotification(string aFieldName, string aMessage)
            : base(aFieldName, aMessage)
        {
           
        }
    }
    
}
