/*
 * Turns an entity and its underlying object into the objects to persist.
 */
namespace EnterpriseFramework.Entity.Common.Base
{
    public interface ISmartDataSourceAssemblerBase
    {
        AssemblerConvertionResult Convert(object source, object target);
    }
}
