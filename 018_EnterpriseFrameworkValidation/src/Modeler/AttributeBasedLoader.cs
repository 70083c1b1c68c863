/*
 * Turns the attributes read from the model source into one rule tree: each CreateRule call reads
 * the model again and builds it with a fresh AttributeTreeBuilder on the given value context.
 */
namespace EnterpriseFramework.Validation.Modeler
{
    using System.Diagnostics.CodeAnalysis;
    using EnterpriseFramework.Validation.Modeler.Attributes;
    using EnterpriseFramework.Validation.Rules;


    public class AttributeBasedLoader : IValidationRuleLoader
    {

        public AttributeBasedLoader(IModelSource targetModelSource)
            : base()
        {
            this.ModelSource = targetModelSource;
        }

        public override IAggregatedRule CreateRule(ValueAccessContext valueContext)
        {
            var treeBuilder = new AttributeTreeBuilder(valueContext);
            var allAttributes = this.ModelSource.ReadModel();
            // With no attributes Build is skipped and GetRoot returns null.
            if (allAttributes.Length > 0)
                treeBuilder.Build(allAttributes);
            return treeBuilder.GetRoot();
        }




    }
}
