/*
 * Contract: Initialize, and Validate a bindable entity against a filter string.
 */
using EnterpriseFramework.Entity.Common.Base;
namespace EnterpriseFramework.Entity.Synchronization
{
    public interface IDataSourceFilter
    {   
        void Initialize();
        bool Validate(BindableEntity be, string filter);
    }
}
