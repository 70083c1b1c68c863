/*
 * Exception used both as a recorded validation error and as the summary exception that Validate
 * throws.
 */
using System;

namespace EnterpriseFramework.Notification.EventMessage.Validation
{
    [Serializable]
    public class EventMessageValidationException : Exception
    {
        public EventMessageValidationException(string msg)
              :base(msg)
        {            
        }
        
    }
}
