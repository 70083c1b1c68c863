/*
 * View behavior that adds a settable Enabled flag to Negate and Owner.
 */
namespace EnterpriseFramework.Security.View
{
    public interface IViewEnabled : IViewPermissionBehavior
    {
        bool Enabled { set; get; }
    }
}
