/*
 * Creates leaf rules that test a member value: a pattern rule from a pattern string, a comparer
 * rule from an IComparable key, and a range rule from lower and upper bounds. Each also has an
 * overload that takes a parent group manager.
 */
using System;
using System.Collections.Generic;
using EnterpriseFramework.Validation.Engine;
using EnterpriseFramework.Validation.ValueLinks;

namespace EnterpriseFramework.Validation.Rules
{
    public interface IValueBasedFactory
    {
        ValidationRule Pattern(IRuleModelReference name, string pattern);
        ValidationRule Pattern(IRuleModelReference name, IAggregatedRuleManager parent, string pattern);

        ValidationRule Comparer(IRuleModelReference name, IComparable key);
        ValidationRule Comparer(IRuleModelReference name, IAggregatedRuleManager parent, IComparable key);

        /// <summary>
        /// The consistency check rejects a range rule unless the context's value type implements
        /// IComparable.
        /// </summary>
        ValidationRule Range(IRuleModelReference name, Bound lower, Bound upper);
        ValidationRule Range(IRuleModelReference name, IAggregatedRuleManager parent, Bound lower, Bound upper);

    }
}
