/*
 * Describes one validated piece by its part kind, value and name.
 */
using System;

namespace EnterpriseFramework.Validation
{
    public interface IValidatedPart
    {
        ValidationEventArgs.PartType Type { get; }
        object Value { get; }
        string Name { get; }
    }
}
