namespace EnterpriseFramework.Entity.Common.Base
{
    public interface IDataChangeSensor
    {
        void RejectChanges();
        bool HasChanges();
        void AcceptChanges();
    }

    /// <summary>
    /// PersistenceBox matches these names as strings ("Inserted", "Deleted", "Updated"), so
    /// renaming a member changes how entities are routed.
    /// </summary>
    public enum EntityState
    {
        Unchanged,
        Inserted,
        Updated,
        Deleted,
        Garbage
    }
}
