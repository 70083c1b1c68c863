/*
 * Contract for one check that reports failures through the manager instead of throwing.
 */
namespace EnterpriseFramework.Notification.EventMessage.Validation
{
    public interface IEventMessageValidator
    {
        void Validate(IValidationManager manager, object obj);  
    }
}
