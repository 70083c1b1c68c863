/*
 * Contract for rows carrying a settable 32-bit RowVersion number.
 */
using System;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common
{
    public interface IVersionedRow
    {
        Int32 RowVersion { get; set; }
    }
}
