/*
 * Read-only context that carries a permission policy and the array of requested operations.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.PermissionControl
{
    public interface IAggregatonContext
    {
        PermissionPolicy Policy { get; }
        Operation[] RequestedList { get; }
    }
}
