/*
 * Two modes with explicit values; Optimistic is 0, so an unset field defaults to it.
 */
namespace EnterpriseFramework.Security.PermissionControl
{
    public enum MissingAttitudeMode
    {
        Optimistic = 0,
        Pessimistic = 1
    }
}
