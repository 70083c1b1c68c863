/*
 * Base for attributes that compare a value with Key. CreateRule passes Key to the builder's
 * comparer, and subclasses may negate the result.
 */
using EnterpriseFramework.Validation.Rules;
using System;

namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// Value checker raw data
    /// </summary>
    public abstract class ValueCheckerAttribute : ValueBasedAttribute
    {
        /// <summary>
        /// Key may be null; subclasses set it in their constructors.
        /// </summary>
        public System.IComparable Key { get; set; }

        public ValueCheckerAttribute(string id) : base(id)
        {

        }

        public override ValidationRule CreateRule(IAggregatedRuleManager root, EnterpriseFramework.Validation.Rules.IRuleBuilder treeBuilder)
        {
            return treeBuilder.ValueBase.Comparer(this, Key);
        }
    }
}
