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
    /// No other name shares their values (an enum value with two names may print as either).
    /// </summary>
    public enum EntityState
    {
        Unchanged,
        Inserted,
        Updated,
        Deleted,
        Garbage,
        /// <summary>
        /// A row as loaded (007): the default state, which TrackableEntity turns Modified on a change.
        /// </summary>
        Original = Unchanged,
        /// <summary>
        /// A row or extender value added and not saved yet (007 New, 009 NewVolatile and Added).
        /// </summary>
        New = 5,
        NewVolatile = New,
        Added = New,
        /// <summary>
        /// A saved row or extender value that was changed (007 and 009 Modified, 009 Changed).
        /// </summary>
        Modified = 6,
        Changed = Modified,
        /// <summary>
        /// The placeholder row of an empty list (007).
        /// </summary>
        Temporary = 7,
        /// <summary>
        /// The placeholder row of an empty list (009).
        /// </summary>
        NewTemprorary = 8,
        /// <summary>
        /// A new row whose addition was rejected (009).
        /// </summary>
        Detached = 9,
        /// <summary>
        /// An extender value made for a row that has none stored (009).
        /// </summary>
        Faked = 10,
        /// <summary>
        /// An extender value as read from the store, or after its change was accepted (009).
        /// </summary>
        Fetched = 11
    }
}
