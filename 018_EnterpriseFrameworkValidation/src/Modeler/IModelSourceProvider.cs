/*
 * For a member retriever, reports whether it can be validated and supplies its rule model source.
 */
using EnterpriseFramework.Validation.ValueLinks;

namespace EnterpriseFramework.Validation.Modeler
{
    public interface IModelSourceProvider
    {
        IModelSource GetModelSource(IMemberValueRetriever member);
        bool CanBeValidated(IMemberValueRetriever member);
    }
}
