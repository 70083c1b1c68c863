/*
 * Contract that evaluates an expression string against a variable container, returning an object.
 */
namespace MelroVan
{
    public interface IEvalEngine
    {
        object Compute(IVariableContainer variables, string expression);
    }
}
