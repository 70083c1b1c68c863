/*
 * Combinable field flags; Change | Access gives 3, and Empty (0) means no flag.
 */
namespace EnterpriseFramework.Security.Registry
{
    [System.Flags()]
    public enum EntityFieldOperation
    {
        Empty = 0,
        Change = 1,
        Access = 2,
    }

}
