/*
 * View behavior that adds a settable ReadOnly flag to Negate and Owner.
 */
namespace EnterpriseFramework.Security.View
{
    public interface IViewReadOnly :IViewPermissionBehavior
    {
        bool ReadOnly { set; get; }
    }
}
