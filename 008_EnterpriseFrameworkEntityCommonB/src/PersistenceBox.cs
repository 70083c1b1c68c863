/*
 * Collects entities into three lists (new, modified and deleted) for one persistence request. Each
 * Add method either queues the entity as it is or, when the Validate delegate is set, passes it to
 * Validate. Each returned object then gets its State stamped to match the requested operation;
 * with ForcePersistantState, the operation is instead picked from that State. The entity's
 * PropertyChangeList and OldEntity are copied onto the object, which is then queued. Each list has
 * a concurrent dictionary keyed by type name and key, so an object whose key is already in a list
 * is not added to it twice.
 */
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;


namespace EnterpriseFramework.Entity.Common.Base
{
    [DataContract]
    public class PersistenceBox
    {
        /// <summary>
        /// Returns the objects to queue for one entity; a null result, or a null Result, queues
        /// nothing.
        /// </summary>
        public delegate AssemblerConvertionResult PakageValidateEventHandler(object obj);
        public PakageValidateEventHandler Validate;
        internal IList<string> LocalErrors = new List<string>();

        /// <summary>
        /// Duplicate guards, one per list, keyed by GetEntityKeyValue and holding the same objects
        /// as the lists. A key is checked only against its own list, so one object can sit in both
        /// the new and the deleted lists.
        /// </summary>
        private ConcurrentDictionary<string, object> _newEntitiesDic = new ConcurrentDictionary<string, object>();
        private ConcurrentDictionary<string, object> _modifiedEntitiesDic = new ConcurrentDictionary<string, object>();
        private ConcurrentDictionary<string, object> _deletedEntitiesDic = new ConcurrentDictionary<string, object>();
        /// <summary>
        /// Gives each object without IEntityKey an id that stays the same for that object within
        /// this box; calls to it are serialized by a lock in GetEntityKeyValue.
        /// </summary>
        private ObjectIDGenerator _objectIds = new ObjectIDGenerator();

        public PersistenceBox()
        {
            DeletedEnities = new List<object>();
            NewEnities = new List<object>();
            ModifyEnities = new List<object>();

            LocalErrors = new List<string>();
            ServerErrorEnities = new List<object>();
        }

        [DataMember]
        public List<object> DeletedEnities { get; private set; }

        [DataMember]
        public List<object> NewEnities { get; private set; }

        [DataMember]
        public List<object> ModifyEnities { get; private set; }

        /// <summary>
        /// Set only through SetEntitySummary.
        /// </summary>
        [DataMember]
        public object EntitySummary { get; private set; }

        /// <summary>
        /// With Validate set, the entity must not be null: its RowState, or else its State, is set
        /// to EntityState.Deleted before conversion, and SetValue throws if that property's type
        /// cannot take an EntityState. Without Validate, a null entity is ignored.
        /// </summary>
        public void AddRemoveEntity(object entity)
        {
            var realEntity = entity;

            if (Validate != null)
            {
                if (entity.GetType().GetProperty("RowState") != null)
                    entity.GetType().GetProperty("RowState").SetValue(entity, EntityState.Deleted, null);
                else if (entity.GetType().GetProperty("State") != null)
                {
                    entity.GetType().GetProperty("State").SetValue(entity, EntityState.Deleted, null);
                }
                PreparePersistanceObject(entity, PersistType.Remove);
            }
            else
            {
                if (realEntity != null)
                {
                    AddToDeletedEntitiesLst(realEntity);
                }
            }
        }

        /// <summary>
        /// The list must not be null; each item goes through AddRemoveEntity in order.
        /// </summary>
        public void AddRemoveEntites(IList<object> entites)
        {
            foreach (var entity in entites)
            {
                AddRemoveEntity(entity);
            }
        }

        /// <summary>
        /// Unlike AddRemoveEntity, this leaves the entity's own state alone; only the converted
        /// objects get State set to Updated.
        /// </summary>
        public void AddModifyEntity(object entity)
        {
            var realEntity = entity;

            if (Validate != null)
                PreparePersistanceObject(entity, PersistType.Update);
            else
            {
                if (realEntity != null)
                {
                    AddToModifiedEntitiesLst(realEntity);
                }
            }
        }

        public void AddModifyEntites(IList<object> entites)
        {
            foreach (var entity in entites)
            {
                AddModifyEntity(entity);
            }
        }


        /// <summary>
        /// Converted objects get State set to Inserted unless ForcePersistantState is on.
        /// </summary>
        public void AddNewEntity(object entity)
        {
            var realEntity = entity;

            if (Validate != null)
                PreparePersistanceObject(entity, PersistType.Insert);
            else
            {
                if (realEntity != null)
                {
                    AddToNewEntitiesLst(realEntity);
                }
            }
        }

        public void AddNewEntities(IList<object> entites)
        {
            foreach (var entity in entites)
            {
                AddNewEntity(entity);
            }
        }


        /// <summary>
        /// Adds the object to NewEnities unless its key is already in _newEntitiesDic; the modified
        /// and deleted lists below follow the same pattern.
        /// </summary>
        private void AddToNewEntitiesLst(object realObject)
        {
            var keyValue = GetEntityKeyValue(realObject);

            if (!_newEntitiesDic.ContainsKey(keyValue))
            {
                lock (NewEnities)
                {
                    NewEnities.Add(realObject);
                }
                _newEntitiesDic.TryAdd(keyValue, realObject);
            }
        }

        private void AddToModifiedEntitiesLst(object realObject)
        {
            var keyValue = GetEntityKeyValue(realObject);

            if (!_modifiedEntitiesDic.ContainsKey(keyValue))
            {
                lock (ModifyEnities)
                {
                    ModifyEnities.Add(realObject);
                }
                _modifiedEntitiesDic.TryAdd(keyValue, realObject);
            }
        }

        private void AddToDeletedEntitiesLst(object realObject)
        {
            var keyValue = GetEntityKeyValue(realObject);

            if (!_deletedEntitiesDic.ContainsKey(keyValue))
            {
                lock (DeletedEnities)
                {
                    DeletedEnities.Add(realObject);
                }
                _deletedEntitiesDic.TryAdd(keyValue, realObject);
            }
        }
        /// <summary>
        /// Entities that do not implement IEntityKey are keyed by the object itself, so only the
        /// same object again counts as a duplicate, e.g. "PropertyEntityValue-2".
        /// </summary>
        private string GetEntityKeyValue(object entity)
        {
            // For IEntityKey objects the key is the entity's own Key, so two separate objects of
            // one type with equal keys, e.g. both "Order-42", count as one and only the first is
            // kept.
            long key = 0;
            if (entity is IEntityKey)
            {
                key = (entity as IEntityKey).Key;
            }
            else
            {
                bool firstTime;
                lock (_objectIds)
                    key = _objectIds.GetId(entity, out firstTime);
            }

            return string.Format("{0}-{1}", entity.GetType().Name, key.ToString());
        }

        /// <summary>
        /// persistType starts as the caller's operation, but in the ForcePersistantState branch it
        /// is overwritten per object and carries over to later objects in the loop.
        /// </summary>
        private void PreparePersistanceObject(object entity, PersistType persistType)
        {
            if (entity != null)
            {
                var convertedResult = Validate(entity);
                if (convertedResult != null && convertedResult.Result != null)
                {
                    foreach (var realObject in convertedResult.Result)
                    {
                        // In this branch every result object must be non-null and have a State
                        // property, whose name as text decides the list. A name other than these
                        // three, e.g. "Unchanged", keeps the persistType left by the caller or by
                        // the previous object.
                        if (convertedResult.ForcePersistantState)
                        {
                            var propRowState = realObject.GetType().GetProperty("State").GetValue(realObject, null).ToString();
                            switch (propRowState)
                            {
                                case "Inserted":
                                    persistType = PersistType.Insert;
                                    break;
                                case "Deleted":
                                    persistType = PersistType.Remove;
                                    break;
                                case "Updated":
                                    persistType = PersistType.Update;
                                    break;
                            }
                        }
                        else
                            if (realObject != null)
                            {
                                var State = realObject.GetType().GetProperty("State");
                                EntityState entityState = EntityState.Unchanged;

                                // Maps the operation to the state name the forced branch reads
                                // back: Remove to Deleted, Insert to Inserted, Update to Updated.
                                switch (persistType)
                                {
                                    case PersistType.Remove:
                                        entityState = EntityState.Deleted;
                                        break;
                                    case PersistType.Insert:
                                        entityState = EntityState.Inserted;
                                        break;
                                    case PersistType.Update:
                                        entityState = EntityState.Updated;
                                        break;
                                }

                                // Objects without State, such as BindableDTO rows and extender values held as
                                // they are, keep their own RowState.
                                if (State != null)
                                    State.SetValue(realObject, entityState, null);
                            }
                        // Null results are skipped before anything is copied or queued.
                        if (realObject == null)
                            continue;

                        // The change list and old values are copied from the source entity to each
                        // converted object before it joins a list.
                        setPropertyChangeList(entity, realObject);
                        setOldEntity(entity, realObject);

                        switch (persistType)
                        {
                            case PersistType.Remove:
                                AddToDeletedEntitiesLst(realObject);
                                break;
                            case PersistType.Insert:
                                AddToNewEntitiesLst(realObject);
                                break;
                            case PersistType.Update:
                                AddToModifiedEntitiesLst(realObject);
                                break;

                        }
                    }
                }

            }
        }

        /// <summary>
        /// Builds a fresh object of the converted object's type (not the old entity's type), fills
        /// it from the old entity's properties of the same name, and stores it in the converted
        /// object's OldEntity. That type needs a public parameterless constructor, or
        /// Activator.CreateInstance throws. Nothing happens when either side lacks OldEntity or the
        /// old entity is null.
        /// </summary>
        private void setOldEntity(object entity, object realObject)
        {
            var prop = entity.GetType().GetProperty("OldEntity");

            {
                if (prop != null)
                {
                    object oldEntity = prop.GetValue(entity, null);

                    if (oldEntity != null)
                    {
                        var prop2 = realObject.GetType().GetProperty("OldEntity");
                        if (prop2 != null)
                        {
                            var tmpOldEntity = Activator.CreateInstance(realObject.GetType());

                            foreach (PropertyInfo item in oldEntity.GetType().GetProperties())
                            {
                                var fieldInfo = tmpOldEntity.GetType().GetProperty(item.Name);
                                if (fieldInfo != null)
                                {
                                    try
                                    {
                                        // Any property that cannot be set, e.g. read-only or of
                                        // another type, is skipped and keeps its default.
                                        fieldInfo.SetValue(tmpOldEntity, item.GetValue(oldEntity, null), null);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            prop2.SetValue(realObject, tmpOldEntity, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The converted object gets the entity's list object itself, not a copy, so a later change
        /// through either is seen by both.
        /// </summary>
        private static void setPropertyChangeList(object entity, object realObject)
        {
            var prop = entity.GetType().GetProperty("PropertyChangeList");
            if (prop != null)
            {
                var changeList = prop.GetValue(entity, null);
                if (changeList != null)
                {
                    var prop2 = realObject.GetType().GetProperty("PropertyChangeList");
                    // An object held as it is has its own list already (a BindableDTO's cannot be set).
                    if (prop2 != null && realObject != entity)
                        prop2.SetValue(realObject, changeList, null);
                }
            }
        }

        /// <summary>
        /// Stored as given; it is serialized with the box.
        /// </summary>
        public void SetEntitySummary(object summaryInfo)
        {
            EntitySummary = summaryInfo;
        }

        /// <summary>
        /// Not a DataMember, so it is not serialized with the box, unlike the lists and
        /// ServerErrorEnities.
        /// </summary>
        public Exception Exception { get; set; }

        [DataMember]
        public IList<object> ServerErrorEnities { get; set; }
    }
}
