/*
 * Entity with a row state and an underlying object; PersistencePakage hands UnderlayEntity to the
 * assembler when converting.
 */
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;

namespace EnterpriseFramework.Entity.Common.Base
{
    public interface IEntityBase
    {
        EntityState RowState { get; set; }
        object UnderlayEntity { get; }
        object GetPropertyNullableValue(string propertyName);
        object GetPropertyValue(string propertyName);
        void SetPropertyValue(string propertyName, object Value);
    }
}
