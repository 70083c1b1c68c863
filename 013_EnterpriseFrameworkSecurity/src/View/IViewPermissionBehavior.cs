/*
 * Base for view behaviors: a settable Negate flag and a read-only Owner object.
 */
namespace EnterpriseFramework.Security.View
{
    public partial interface IViewPermissionBehavior
    {
        bool Negate { get; set; }
        object Owner { get; }
    }
}
