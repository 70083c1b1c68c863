using EnterpriseFramework.Validation.Rules;
using System;

namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// RulesModelAttribute represents the general attribute class of rule model . 
    /// By extending this class you can make a custume rule attribute object
    /// </summary>
    [AttributeUsage(AttributeTargets.Method
        | AttributeTargets.Property
        | AttributeTargets.Field
        | AttributeTargets.Parameter
        | AttributeTargets.ReturnValue,
        AllowMultiple = true, Inherited = true)]
    public abstract class RuleModelAttribute : Attribute, IRuleModelReference
    {
        /// <summary>
        /// Shared counter for unique default names; the increment is not atomic across threads.
        /// </summary>
        private static int Count;
        /// <summary>
        /// Creates a rule from corresponding attribute
        /// </summary>
        /// <param name="root">Destination root for created rule.</param>
        /// <param name="ruleBuilder">a builder to create a rule based on attribute </param>
        public abstract ValidationRule CreateRule(IAggregatedRuleManager root, IRuleBuilder ruleBuilder);
        /// <summary>
        /// A null id means the attribute cannot own children. Enabled defaults to true.
        /// </summary>
        public RuleModelAttribute(string id)
        {
            Id = id;
            Enabled = true;
            string n = this.GetType().Name;
            int i = Count++;
            // Name is type name plus counter, e.g. "NotNullAttribute0", then "NotNullAttribute1".
            Name = n+i;
        }
        #region IRuleModelReference Members

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public string Id { get; set; }

        public string OwnedBy { get; set; }

        public int Priority { get; set; }
        public override string ToString()
        {
            return string.Format("Id:{0} Name:{1} Parent:{2}", Id, Name, OwnedBy == null ? "(null)" : OwnedBy);
        }

        #endregion

        /// <summary>
        /// No-op by default; override to transform the value before the rule runs.
        /// </summary>
        public virtual void CreateValueSink(ValidationRule rule, EnterpriseFramework.Validation.Rules.IValueAccessProvider valueProvider)
        {
        }

        public int ErrorCode { get; set; }

        /// <summary>
        /// Reporting fields filled by the range attributes during CreateRule, so they stay 0 until
        /// the rule is built.
        /// </summary>
        public long Minimum { get; set; }

        public long Maximum { get; set; }

        public long GreaterThan { get; set; }

        public bool orEqualUper { get; set; }

        public long smallerthan { get; set; }

        public bool orEqualLower { get; set; }

    }
}
