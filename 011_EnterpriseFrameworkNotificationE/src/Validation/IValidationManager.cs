/*
 * Sink through which validators record each failure as an exception.
 */
using System;

namespace EnterpriseFramework.Notification.EventMessage.Validation
{
    public interface IValidationManager
    {
        void AddException(Exception ex);
    }
}
