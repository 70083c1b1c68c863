/*
 * Reads rule attributes from one reflected member, parameter or return value and serves them as
 * that member's rule model. ReadModel fetches every RuleModelAttribute, inherited ones included,
 * and casts each one to IRuleModelReference. As a provider it returns itself for any member and
 * accepts every member for validation.
 */
using System;
using EnterpriseFramework.Validation.Modeler.Attributes;
using System.Reflection;
using EnterpriseFramework.Validation.ValueLinks;


namespace EnterpriseFramework.Validation.Modeler
{
    internal sealed class AttributeBasedModelSource : IModelSourceProvider, IModelSource
    {
        private ICustomAttributeProvider _provider;
        public AttributeBasedModelSource(ICustomAttributeProvider modelSource)
        {
            // A member lookup that found nothing arrives here as null and throws.
            if (modelSource == null)
                throw new ArgumentNullException("target object must implement ICustomAttributeProvider");
            _provider = modelSource;
        }
        #region IModelSource Members

        public Rules.IRuleModelReference[] ReadModel()
        {
            object[] reference = _provider.GetCustomAttributes(typeof(RuleModelAttribute), true);
            return Array.ConvertAll<object, Rules.IRuleModelReference>(reference, new Converter<object, Rules.IRuleModelReference>(delegate(object obj) { return (Rules.IRuleModelReference)obj; }));
        }

        #endregion

        #region IModelSourceProvider Members

        public IModelSource GetModelSource(IMemberValueRetriever member)
        {
            return this;
        }

        public bool CanBeValidated(IMemberValueRetriever member)
        {
            return true;
        }

        #endregion
    }
}
