/*
 * Sets a value at a path inside a named variable, or calls a method by name.
 */
namespace MelroVan
{
    public interface IVariableInternalExtension
    {
        void SetVariableValue(string name,string path,object value);
        object CallMethod(string method);
    }
}
