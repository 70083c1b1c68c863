/*
 * Base for rule loaders: each one turns a value access context into an aggregated rule tree,
 * reading rules from the ModelSource that a subclass sets.
 */
using EnterpriseFramework.Validation.Rules;
namespace EnterpriseFramework.Validation.Modeler
{
    public abstract class IValidationRuleLoader
    {
        protected IValidationRuleLoader()
        { }

        public abstract IAggregatedRule CreateRule(ValueAccessContext valueContext);

        protected IModelSource ModelSource { get; set; }
    }
}
