/*
 * Marks a property or field whose non-null value ObjectAttributeValidator also validates,
 * recursively, as a nested object.
 */
using System;

namespace EnterpriseFramework.Validation
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class IncludeObjectGraphAttribute : Attribute
    {
        public IncludeObjectGraphAttribute()
        {
        }
    }
}
