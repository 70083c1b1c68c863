/*
 * Selects assign or release in the Manage methods; Assign is 0, so it is the enum's default value.
 */
namespace EnterpriseFramework.Security.Management
{
    public enum ManagerAction
    {
        Assign,
        Release
    }
}
