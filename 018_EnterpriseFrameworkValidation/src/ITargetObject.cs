/*
 * Exposes an object to validate together with its Type.
 */
using System;

namespace EnterpriseFramework.Validation
{
    public interface ITargetObject
    {
        object Object { get; }
        Type Type { get; }
    }
}
