/*
 * Chooses the loader for a target. An attribute-based source, or a target that provides its own
 * model sources, gets an AttributeBasedLoader over the given modelSource; anything else throws
 * NotImplementedException.
 */
using System;
using EnterpriseFramework.Validation.ValueLinks;
using EnterpriseFramework.Validation.Modeler.Attributes;


namespace EnterpriseFramework.Validation.Modeler
{
    public static class ValidationRuleModelerFactory
    {

        public static IValidationRuleLoader Load(object target, IModelSource modelSource)
        {
            if (modelSource is AttributeBasedModelSource || target is IModelSourceProvider)
                return new AttributeBasedLoader(modelSource);
            else
                throw new NotImplementedException("This version does not support rule in config");
        }
    }
}
