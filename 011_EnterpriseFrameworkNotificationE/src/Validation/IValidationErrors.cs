/*
 * Read-only view of the exceptions recorded during one validation run.
 */
using System;
using System.Collections.ObjectModel;

namespace EnterpriseFramework.Notification.EventMessage.Validation
{
    public interface IValidationErrors
    {
        ReadOnlyCollection<Exception> Errors { get; }
    }
}
