/*
 * Checks that an object declares a subscription topic that WCF can send as a message header.
 * Objects implementing IEventTopic pass at once. Others pass only if a public property or field is
 * named exactly SubscriptionTopic and carries MessageHeaderAttribute; otherwise one error is
 * recorded.
 */
using System;
using System.Reflection;
using System.ServiceModel;

namespace EnterpriseFramework.Notification.EventMessage.Validation
{
    internal sealed class TopicExistanceValidator : IEventMessageValidator
    {       
        public void Validate(IValidationManager manager, object obj)
        {
            // tries to optimize performance by checking if the object implements our topic interface
            if (typeof(IEventTopic).IsAssignableFrom(obj.GetType()))
                return;

            // it did not, go on with validation
            customValidate(manager, obj);
        }

        void customValidate(IValidationManager manager, object obj)
        {
            // Properties are searched before fields, and the first match ends the check without an
            // error.
            PropertyInfo[] pis = obj.GetType().GetProperties();

            foreach(var p in pis)
            {
                if (HasTopicInHeader(p))
                    return;
            }

            FieldInfo[] fis = obj.GetType().GetFields();

            foreach (var p in fis)
            {
                if (HasTopicInHeader(p))
                    return;
            }

            manager.AddException(new EventMessageValidationException(string.Format("object must have '{0}' member as a field or property with MessageHeaderAttribute decorated", EventMessageValidator.TopicHeaderName)));
        }

        bool HasTopicInHeader(MemberInfo p)
        {
            Object[] o = p.GetCustomAttributes(typeof(MessageHeaderAttribute), true);

            // Both conditions must hold, so a header-marked member with another name, or a plain
            // SubscriptionTopic property, does not count.
            if (o.Length > 0 && p.Name == EventMessageValidator.TopicHeaderName)
                return true;
            else
                return false;    
        }
    }
}
