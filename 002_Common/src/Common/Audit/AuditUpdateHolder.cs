/*
 * Collects audit records for Entity Framework saves, DataTable inserts and stored-procedure calls
 * in one shared instance that keeps a separate list per managed thread. Callers pass an
 * ObjectContext, or its state entries directly, while the entries still hold their Added, Modified
 * or Deleted state, and each Cache method turns them into AuditRequest objects with per-field old
 * and new values. Nothing is written to a store here; requests wait in CurrentThreadRequests until
 * other code reads them and calls ClearAuditRequest. Every Cache method does nothing when the
 * AuditEnabled setting is off or no ServerContext user exists.
 */
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using Common.Audit;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;
using WcfUtils;

using System.Data.Metadata.Edm;
using System.Threading;
using System.Data.Objects.DataClasses;
using System.Data;
using System;
using System.Reflection;
using System.Data.Entity.Core;
using System.Configuration;

namespace Common.Audit
{
   
    public class AuditUpdateHolder
    {
        /// <summary>
        /// Maps a managed thread id to that thread's pending requests; CurrentThreadRequests and
        /// ClearAuditRequest, the only members touching this map, both do so under m_syncRoot.
        /// </summary>
        private Dictionary<int, List<AuditRequest>> m_auditRequests = new Dictionary<int, List<AuditRequest>>();
        private readonly object m_syncRoot = new object();
        
        //Singelton pattern
        private static AuditUpdateHolder _instance = new AuditUpdateHolder();
        /// <summary>
        /// Created once by the static initializer; the split between threads comes from Identity,
        /// not from separate instances.
        /// </summary>
        public static AuditUpdateHolder Instance
        {
            get { return _instance; }
        }
        private static bool? _auditEnabled = null;

        /// <summary>
        /// Reads the AuditEnabled app setting on first access and keeps it for the life of the
        /// process, so a later change to the setting is not seen. bool.TryParse leaves false for a
        /// missing or unparsable value: "True" or "true" turns auditing on, while "1" or "yes"
        /// leaves it off.
        /// </summary>
        public static bool AuditEnabled
        {
            get
            {
                if (_auditEnabled==null)
                {
                    bool value = false;
                    bool.TryParse(ConfigurationManager.AppSettings["AuditEnabled"],out value);
                    _auditEnabled = value;
                }
                return _auditEnabled.Value;

            }
           
        }


        /// <summary>
        /// Returns the calling thread's list, creating an empty one on first use. The list itself
        /// is handed out, so requests added to it stay until ClearAuditRequest removes them; later
        /// work on a thread with the same managed id sees any requests left uncleared.
        /// </summary>
        public List<AuditRequest> CurrentThreadRequests
        {
            get
            {
                lock (m_syncRoot)
                {
                    if (!m_auditRequests.ContainsKey(Identity))
                        m_auditRequests.Add(Identity, new List<AuditRequest>());
                    return m_auditRequests[Identity];
                }
            }
        }
        /// <summary>
        /// Drops the whole list of the calling thread; if the thread has none, Remove just returns
        /// false.
        /// </summary>
        public void ClearAuditRequest()
        {
            lock (m_syncRoot)
                m_auditRequests.Remove(Identity);
        }
        /// <summary>
        /// Key into m_auditRequests, so requests cached on one thread are not visible through
        /// CurrentThreadRequests on another.
        /// </summary>
        private int Identity
        {
            get
            {
                return Thread.CurrentThread.ManagedThreadId;

            }
        }
        /// <summary>
        /// Null when ServerContext.Current is null; each Cache method then returns without
        /// recording anything, so changes made outside a server context are not audited.
        /// </summary>
        private long? Currentgnr_Person_Id
        {
            get
            {
                return ServerContext.Current == null ? (long?)null : ServerContext.Current.Token.User.gnr_Person_Id;
            }
        }
        /// <summary>
        /// Cache changes done in a transaction. This changes will be saved to DB when apply.
        /// </summary>
        /// <param name="context">the ObjectContext, which Savechanges() is being called for.</param>

        public void CacheChanges(ObjectContext context)
        {
            if (!AuditEnabled)
                return;
            // Works on the System.Data.Entity.Core state manager and dispatches to the overloads
            // taking System.Data.Entity.Core.Objects.ObjectStateEntry.
            var deletedEntities = context.ObjectStateManager.GetObjectStateEntries(System.Data.Entity.EntityState.Deleted);
            var addedEntities = context.ObjectStateManager.GetObjectStateEntries(System.Data.Entity.EntityState.Added);
            var modifiedEntities = context.ObjectStateManager.GetObjectStateEntries(System.Data.Entity.EntityState.Modified);
            // Deleted entries are cached first, then added, then modified, so one call appends
            // requests to the thread's list in that order.
            CacheDeletedAudit(deletedEntities);
            CacheAddedAudit(addedEntities);
            CacheModifiedAudit(modifiedEntities);

        }

        /// <summary>
        /// Same sequence for the older System.Data.Objects context; it dispatches to the overloads
        /// taking System.Data.Objects.ObjectStateEntry.
        /// </summary>
        public void CacheChanges(System.Data.Objects.ObjectContext context)
        {
            if (!AuditEnabled)
                return;
            var deletedEntities = context.ObjectStateManager.GetObjectStateEntries(System.Data.EntityState.Deleted);
            var addedEntities = context.ObjectStateManager.GetObjectStateEntries(System.Data.EntityState.Added);
            var modifiedEntities = context.ObjectStateManager.GetObjectStateEntries(System.Data.EntityState.Modified);
            CacheDeletedAudit(deletedEntities);
            CacheAddedAudit(addedEntities);
            CacheModifiedAudit(modifiedEntities);

        }
        /// <summary>
        /// Gets an added entity's key as a long: an IBaseEntity supplies its Key, otherwise
        /// reflection picks the first property whose EdmScalarPropertyAttribute has
        /// EntityKeyProperty set. For example, such a property holding the int 42 gives 42; a type
        /// with no such property makes First throw InvalidOperationException.
        /// </summary>
        long GetEntityKeyValue(object entity)
        {
            var value = (long)0;
            if (entity is IBaseEntity) 
                value = (entity as IBaseEntity).Key;
            else
            {
                var keyPrpperty = 

                    entity.GetType().GetProperties()
                    .Select(p => new {p, att = p.GetCustomAttributes(typeof(EdmScalarPropertyAttribute), true).OfType<EdmScalarPropertyAttribute>()})
                    .Where(e => e.att.Any(f => f.EntityKeyProperty))
                    .Select(e => e.p)
                    .First();
                    
                // Convert.ToInt64 accepts any numeric key type, but a key such as a Guid or a
                // non-numeric string throws.
                value = Convert.ToInt64(keyPrpperty.GetValue(entity, null));
            }
            return value;
        }
        /// <summary>
        /// Records one U request per modified entry that has an EntityKey, listing only the
        /// properties reported as modified, each with its old and new value.
        /// </summary>
        public void CacheModifiedAudit(IEnumerable<ObjectStateEntry> modifiedEntities)
        {
            if (!AuditEnabled)
                return;
            // The thread's list is fetched before the user check, so an empty list is created even
            // when nothing gets recorded.
            var requests = CurrentThreadRequests;
            if (Currentgnr_Person_Id == null) return;
            // Entries without an EntityKey, such as relationship entries, are skipped.
            foreach (var modifiedEntity in modifiedEntities.Where(f => f.EntityKey != null))
             {
            
                var auditRequest = new AuditRequest();
                auditRequest.CreatorId = Currentgnr_Person_Id.Value;
                auditRequest.Date = System.DateTime.Now;
                // Only the first key member is read, so for a composite key the other members are
                // not kept in Key.
                var keyMember = modifiedEntity.EntityKey.EntityKeyValues.First();
                auditRequest.Key = Convert.ToInt64(keyMember.Value);
                auditRequest.TableName = modifiedEntity.EntitySet.Name;
                auditRequest.Action = AuditAction.U;

                // A byte[] value goes to the Image field and any other value to its ToString text;
                // a null value leaves the string field null. Example: Price changed from 10 to 12
                // gives FieldName "Price", StringOldValue "10" and StringNewValue "12".
                foreach (var fieldName in modifiedEntity.GetModifiedProperties())
                {
                    var oldValue = modifiedEntity.OriginalValues[fieldName];
                    var newValue = modifiedEntity.CurrentValues[fieldName];
                    var auditField = new AuditField { FieldName = fieldName };
                    if (oldValue is byte[]) auditField.ImageOldValue = oldValue as byte[];
                    else auditField.StringOldValue = oldValue == null ? null : oldValue.ToString();
                    if (newValue is byte[]) auditField.ImageNewValue = newValue as byte[];
                    else auditField.StringNewValue = newValue == null ? null : newValue.ToString();
                    auditRequest.AuditFields.Add(auditField);

                }
                if (auditRequest.AuditFields.Any()) // If there are changed fields
                    requests.Add(auditRequest);
             }
        }
        public void CacheAddedAudit(IEnumerable<ObjectStateEntry> addedEntities)
        {
            if (!AuditEnabled)
                return;
            var requests = CurrentThreadRequests;
            if (Currentgnr_Person_Id == null) return;
            foreach (var addedEntity in addedEntities.Where(f=>f.EntityKey!=null))
            {
                if (addedEntity.Entity == null) continue;
                var auditRequest = new AuditRequest();
                auditRequest.Entity = addedEntity.Entity;
                auditRequest.CreatorId = Currentgnr_Person_Id.Value;
                auditRequest.Date = System.DateTime.Now;
                // The key is taken from the entity itself through GetEntityKeyValue rather than
                // from the entry's EntityKey, which for an added entry may still be a temporary
                // key.
                auditRequest.Key = GetEntityKeyValue(addedEntity.Entity);
                    
                auditRequest.TableName = addedEntity.EntitySet.Name;
                auditRequest.Action = AuditAction.I;

                var values = addedEntity.CurrentValues;
                // Every column in CurrentValues is written, not just the ones that were set, so
                // the insert record covers the whole row.
                for (int i = 0; i < values.FieldCount; i++)
                {
                    var fieldName = values.GetName(i);
                    var value = values.GetValue(i);
                    var auditField = new AuditField { FieldName = fieldName };
                    if (value is byte[]) auditField.ImageNewValue = value as byte[];
                    else auditField.StringNewValue = value == null ? null : value.ToString();
                    auditRequest.AuditFields.Add(auditField);

                }
                requests.Add(auditRequest);
            }
        }
        /// <summary>
        /// Same steps as the other CacheModifiedAudit, for System.Data.Objects entries.
        /// </summary>
        public void CacheModifiedAudit(IEnumerable<System.Data.Objects.ObjectStateEntry> modifiedEntities)
        {
            if (!AuditEnabled)
                return;
            var requests = CurrentThreadRequests;
            if (Currentgnr_Person_Id == null) return;
            foreach (var modifiedEntity in modifiedEntities.Where(f => f.EntityKey != null))
            {
                var auditRequest = new AuditRequest();
                auditRequest.CreatorId = Currentgnr_Person_Id.Value;
                auditRequest.Date = System.DateTime.Now;
                var keyMember = modifiedEntity.EntityKey.EntityKeyValues.First();
                auditRequest.Key = Convert.ToInt64(keyMember.Value);
                auditRequest.TableName = modifiedEntity.EntitySet.Name;
                auditRequest.Action = AuditAction.U;

                foreach (var fieldName in modifiedEntity.GetModifiedProperties())
                {
                    var oldValue = modifiedEntity.OriginalValues[fieldName];
                    var newValue = modifiedEntity.CurrentValues[fieldName];
                    var auditField = new AuditField { FieldName = fieldName};
                    if (oldValue is byte[]) auditField.ImageOldValue = oldValue as byte[];
                    else auditField.StringOldValue = oldValue == null ? null : oldValue.ToString();
                    if (newValue is byte[]) auditField.ImageNewValue = newValue as byte[];
                    else auditField.StringNewValue = newValue == null ? null : newValue.ToString();
                    auditRequest.AuditFields.Add(auditField);

                }
                if (auditRequest.AuditFields.Any()) // If there are changed fields
                    requests.Add(auditRequest);
            }
        }
        /// <summary>
        /// Same steps as the other CacheAddedAudit, for System.Data.Objects entries.
        /// </summary>
        public void CacheAddedAudit(IEnumerable<System.Data.Objects.ObjectStateEntry> addedEntities)
        {
            if (!AuditEnabled)
                return;
            var requests = CurrentThreadRequests;
            if (Currentgnr_Person_Id == null) return;
            foreach (var addedEntity in addedEntities.Where(f => f.EntityKey != null))
            {
                if(addedEntity.Entity==null) continue;
                var auditRequest = new AuditRequest();
                auditRequest.Entity = addedEntity.Entity;
                auditRequest.CreatorId = Currentgnr_Person_Id.Value;
                auditRequest.Date = System.DateTime.Now;
                auditRequest.Key = GetEntityKeyValue(addedEntity.Entity);
                    
                auditRequest.TableName = addedEntity.EntitySet.Name;
                auditRequest.Action = AuditAction.I;

                var values = addedEntity.CurrentValues;
                for (int i = 0; i < values.FieldCount; i++)
                {
                    var fieldName = values.GetName(i);
                    var value = values.GetValue(i);
                    var auditField = new AuditField { FieldName = fieldName };
                    if (value is byte[]) auditField.ImageNewValue = value as byte[];
                    else auditField.StringNewValue = value == null ? null : value.ToString();
                    auditRequest.AuditFields.Add(auditField);

                }
                requests.Add(auditRequest);
            }
        }

        public void CacheBulkAddedAudit(System.Data.DataTable table, string tableName, string keyFieldName)
        {
            if (!AuditEnabled)
                return;
            
            var requests = CurrentThreadRequests;
            if (Currentgnr_Person_Id == null) return;
            foreach (DataRow row in table.Rows)
            {
                var auditRequest = new AuditRequest();

                auditRequest.CreatorId = Currentgnr_Person_Id.Value;
                auditRequest.Date = System.DateTime.Now;
                // A missing keyFieldName column makes the row indexer throw, and a DBNull key
                // makes Convert.ToInt64 throw InvalidCastException.
                auditRequest.Key = Convert.ToInt64(row[keyFieldName]);

                auditRequest.TableName = tableName;
                auditRequest.Action = AuditAction.I;

                foreach (DataColumn col in table.Columns)
                {
                    var auditField = new AuditField { FieldName = col.ColumnName };
                    // Every column is stored as text only, never in the Image fields; null and
                    // DBNull cells become null, so a DBNull Name cell gives StringNewValue null
                    // rather than an empty string.
                    auditField.StringNewValue = row[col] == null || row[col] == DBNull.Value ? null : row[col].ToString();
                    auditRequest.AuditFields.Add(auditField);

                }
                requests.Add(auditRequest);
            }
        }
        /// <summary>
        /// Records a D request per deleted System.Data.Objects entry, taking Key from the first
        /// EntityKey member and each original value as an old value, since a deleted entry has no
        /// current values to read.
        /// </summary>
        public void CacheDeletedAudit(IEnumerable<System.Data.Objects.ObjectStateEntry> deletedEntities)
        {
            if (!AuditEnabled)
                return;
            var requests = CurrentThreadRequests;
            if (Currentgnr_Person_Id == null) return;
            foreach (var deletedEntity in deletedEntities.Where(f => f.EntityKey != null))
            {
                var auditRequest = new AuditRequest();
                auditRequest.CreatorId = Currentgnr_Person_Id.Value;
                auditRequest.Date = System.DateTime.Now;
                var keyMember = deletedEntity.EntityKey.EntityKeyValues.First();
                auditRequest.Key = Convert.ToInt64(keyMember.Value);
                auditRequest.TableName = deletedEntity.EntitySet.Name;
                auditRequest.Action = AuditAction.D;
                
                var values = deletedEntity.OriginalValues;
                for (int i = 0; i < values.FieldCount; i++)
                {
                    var fieldName = values.GetName(i);
                    var value = values.GetValue(i);
                    var auditField = new AuditField { FieldName = fieldName };
                    if (value is byte[]) auditField.ImageOldValue = value as byte[];
                    else auditField.StringOldValue = value==null?null:value.ToString();
                    auditRequest.AuditFields.Add(auditField);

                }
                requests.Add(auditRequest);
            }

        }

        /// <summary>
        /// Same steps as the other CacheDeletedAudit, for System.Data.Entity.Core entries.
        /// </summary>
        public void CacheDeletedAudit(IEnumerable<System.Data.Entity.Core.Objects.ObjectStateEntry> deletedEntities)
        {
            if (!AuditEnabled)
                return;
            var requests = CurrentThreadRequests;
            if (Currentgnr_Person_Id == null) return;
            foreach (var deletedEntity in deletedEntities.Where(f => f.EntityKey != null))
            {
                var auditRequest = new AuditRequest();
                auditRequest.CreatorId = Currentgnr_Person_Id.Value;
                auditRequest.Date = System.DateTime.Now;
                var keyMember = deletedEntity.EntityKey.EntityKeyValues.First();
                auditRequest.Key = Convert.ToInt64(keyMember.Value);
                auditRequest.TableName = deletedEntity.EntitySet.Name;
                auditRequest.Action = AuditAction.D;

                var values = deletedEntity.OriginalValues;
                for (int i = 0; i < values.FieldCount; i++)
                {
                    var fieldName = values.GetName(i);
                    var value = values.GetValue(i);
                    var auditField = new AuditField { FieldName = fieldName };
                    if (value is byte[]) auditField.ImageOldValue = value as byte[];
                    else auditField.StringOldValue = value == null ? null : value.ToString();
                    auditRequest.AuditFields.Add(auditField);

                }
                requests.Add(auditRequest);
            }

        }
        /// <summary>
        /// Records a single SP request for a stored-procedure call: TableName holds the procedure
        /// name, StoredProcedureParams the parameter text, and there are no field records. The user
        /// check comes before reading CurrentThreadRequests, so no list is created when there is no
        /// user.
        /// </summary>
        public void CacheSPAudit(string spName, string spParameters)
        {
            if (!AuditEnabled)
                return;
            if (Currentgnr_Person_Id == null) return;
            var requests = CurrentThreadRequests;
            var auditRequest = new AuditRequest();
            auditRequest.CreatorId = Currentgnr_Person_Id.Value;
            auditRequest.Date = System.DateTime.Now;
            // Set to -1 because a procedure call is not tied to one row.
            auditRequest.Key = -1;
            auditRequest.TableName = spName;
            auditRequest.Action = AuditAction.SP;
            auditRequest.StoredProcedureParams = spParameters;
            requests.Add(auditRequest);

        }

       
        

    }
}
