/*
 * Source address that names its target by a runtime Type.
 */
using System;

namespace EnterpriseFramework.Security.Registry
{
    public interface IClassAddress : ISourceAddress
    {
        Type Type { get; }
    }
}
