/*
 * Lets a null value pass without the other rules. CreateRule builds Or(Not(NotNull)), and
 * AttributeTreeBuilder later adds the rest of the tree as the Or's second operand.
 */
using EnterpriseFramework.Validation.Rules;
using System;

namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    [AttributeUsage(AttributeTargets.Property 
        | AttributeTargets.Field 
        | AttributeTargets.Parameter
        | AttributeTargets.ReturnValue, 
        AllowMultiple = false, Inherited = true)]
	public class IgnoreNullAttribute : RuleModelAttribute
	{
        public IgnoreNullAttribute()
            : this(null)
		{
            ErrorCode = 109;
		}

		public IgnoreNullAttribute(string id) : base(id)
		{
            ErrorCode = 109;
			// int.MaxValue sorts it last, though AttributeTreeBuilder takes it out of the list
			// before placing rules.
			Priority = int.MaxValue;
		}

		public override ValidationRule CreateRule(IAggregatedRuleManager root, IRuleBuilder ruleBuilder)
		{
            Name = "IgnoreAll={Or(True,Root)}";
            var iggregator = ruleBuilder.Group.Or(this);
           
            // Root is passed as null here; neither of these two CreateRule calls uses it.
            var notAttr = (IAggregatedRuleManager)new NotAttribute(null).CreateRule(null,ruleBuilder );
            var nulled = new NotNullAttribute().CreateRule( null,ruleBuilder);
            ruleBuilder.Group.Group(iggregator, (ValidationRule)notAttr);
            ruleBuilder.Group.Group(notAttr, nulled);
            ((ValidationRule)notAttr).Priority = int.MaxValue;
            return (ValidationRule)iggregator;
        }

	}
}
