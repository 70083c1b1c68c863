/*
 * Requires the object to implement IEventTopic and hold a non-blank topic; each failure adds one
 * error.
 */
using System;

namespace EnterpriseFramework.Notification.EventMessage.Validation
{
    internal sealed class TopicValueValidator : IEventMessageValidator
    {       
        public void Validate(IValidationManager manager, object obj)
        {
            IEventTopic st = obj as IEventTopic;

            if (st == null)
            {
                manager.AddException(new EventMessageValidationException("Object does not implement interfcace 'ISubscriptionTopic'"));
                return;
            }

            // Trimming makes whitespace-only topics fail too; for example "  " trims to length
            // zero.
            if (st.SubscriptionTopic == null || st.SubscriptionTopic.Trim().Length == 0)
                manager.AddException(new EventMessageValidationException("SubscriptionTopic property can not be null or empty."));
        }
    }
}
