/*
 * Reads a value from a member of a target object; TryRetrieve returns whether a value was
 * obtained, and Exception and Kind describe the attempt.
 */
using System;

namespace EnterpriseFramework.Validation.ValueLinks
{
    public interface IMemberValueRetriever
    {
        object Value { get; }
        bool HasValueInitialized { get; }
        string MemberName { get; }
        bool TryRetrieve(object target, out object value);
        Type ValueType { get; }
        Type[] ParameterTypes { get; }
        Exception Exception { get; }
        MemberValueKind Kind { get; }
    }

    /// <summary>
    /// The member kinds a value can come from.
    /// </summary>
    public enum MemberValueKind
    {
        Field,
        Property,
        MethodReturn,
        MethodParameter
    }
}
