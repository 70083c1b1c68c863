/*
 * A loader whose CreateRule always throws NotImplementedException and which leaves ModelSource
 * unset.
 */
using System;
namespace EnterpriseFramework.Validation.Modeler
{
    using EnterpriseFramework.Validation.Rules;


    public class ConfigBasedLoader : IValidationRuleLoader
    {
        public override IAggregatedRule CreateRule(ValueAccessContext valueContext)
        {
            throw new NotImplementedException();
        }
    }
}
