/*
 * Base for the container attributes: CreateRule maps the concrete type to an Or, And, Not or Xor
 * node from the builder, with this attribute as its reference. Any other subclass goes to
 * OnNotFoundAttribute, which throws unless it is overridden.
 */
using System;
using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// Grouper attribute base class
    /// </summary>
    public abstract class GrouperAttribute : RuleModelAttribute
    {
        public GrouperAttribute(string id)
            : base(id)
        {
        }

        public override EnterpriseFramework.Validation.Rules.ValidationRule CreateRule(IAggregatedRuleManager root, EnterpriseFramework.Validation.Rules.IRuleBuilder treeBuilder)
        {
            // The checks use is, so a subclass of OrAttribute still yields an Or node.
            ValidationRule vrOut = null;
            // those are the only valid container rules //
            if (this is OrAttribute)
                vrOut = (ValidationRule)treeBuilder.Group.Or(this);
            else if (this is AndAttribute)
                vrOut = (ValidationRule)treeBuilder.Group.And(this);
            else if (this is NotAttribute)
                vrOut = (ValidationRule)treeBuilder.Group.Not(this);
            else if (this is XorAttribute)
                vrOut = (ValidationRule)treeBuilder.Group.Xor(this);
            else
                vrOut = OnNotFoundAttribute(this, root, treeBuilder);
            return vrOut;
        }

        /// <summary>
        /// Hook for further grouper kinds; an override must return the node, and it receives the
        /// root argument unchanged.
        /// </summary>
        protected virtual ValidationRule OnNotFoundAttribute(GrouperAttribute grouperAttribute, IAggregatedRuleManager root, EnterpriseFramework.Validation.Rules.IRuleBuilder treeBuilder)
        {
            throw new Exception("Not a valid attribute");
        }
    }
}
