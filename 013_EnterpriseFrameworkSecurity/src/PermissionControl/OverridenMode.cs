/*
 * Five modes numbered 1 to 5 explicitly, so reordering the declarations keeps each number.
 */
namespace EnterpriseFramework.Security.PermissionControl
{
    public enum OverridenMode
    {
        Strict = 1,
        ExceptionByUser = 2,
        Shallow = 3,
        Custom = 4,
        IncludePreviousDemands = 5
    }
}
