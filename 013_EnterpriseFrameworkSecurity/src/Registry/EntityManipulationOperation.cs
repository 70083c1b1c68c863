/*
 * Combinable bit flags for entity operations; for example Create | Update is 9 and Read | Delete
 * is 6.
 */
using System;


namespace EnterpriseFramework.Security.Registry
{
    [Flags]
    public enum EntityManipulationOperation
    {
        None = 0,
        Create = 1,
        Read = 2,
        Delete = 4,
        Update = 8
    }
}
