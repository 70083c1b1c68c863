using System;
using EnterpriseFramework.Validation.Engine;
using EnterpriseFramework.Validation.Rules;



namespace EnterpriseFramework.Validation.Rules
{
    /// <summary>
    /// Validation rule class.
    /// This is an abstract class which have to implement by real validation rule.
    /// </summary>
    [Serializable]
    public abstract class ValidationRule
    {
        /// <summary>
        /// Reference to the model entry this rule was built from; ToString reads its Name, so it
        /// must be set before the rule is printed.
        /// </summary>
        public IRuleModelReference Identifier { get; set; }
        /// <summary>
        /// Priority property returns the importancy of rule.
        /// Zero has the biggest importancy where each number grater than 0 has 
        /// less importancy.
        /// </summary>
        public int Priority { get; set; }
        /// <summary>
        /// Enabled property returns a value whether current rule is enabled or not.
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// Negated property whether to the node result has to be negate.
        /// </summary>
        public bool Negated { get; set; }
        /// <summary>
        /// Parent rule based class holds the root reference of current rule tree
        /// </summary>
        public IAggregatedRule Parent { get; set; }
        /// <summary>
        /// Formats as priority then model name, e.g. "0. NotNullAttribute3 ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}. {1} ", this.Priority, this.Identifier.Name);
        }
        /// <summary>
        /// Accept a visitor object 
        /// </summary>
        /// <param name="visitor">visitor reference.</param>
        public virtual void Accept(IValidationRuleVisitor visitor)
        {
            // Dispatches on the static type ValidationRule; aggregated rules override this to
            // reach their children.
            visitor.Visit(this);
        }
    }
}
