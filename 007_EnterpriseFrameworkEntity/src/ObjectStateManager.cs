/*
 * Records edit locks per context in two tables, one for instance locks keyed by target id and one
 * for type locks keyed by target type. CanEdit refuses a request when the same context already
 * holds a matching entry and otherwise records it, ClearLock removes matching entries, and
 * ResetLock empties both tables. The manager is a single shared instance reached through Instance.
 */
using System;
using System.Collections;
using System.Linq;


namespace EnterpriseFramework.Entity
{
    public class ObjectLockKey
    {
        public object ContextId { set; get; }
        public object ObjectKey { set; get; }
    }

    public class ObjectLockManager
    {
        public static ObjectLockManager Instance = new ObjectLockManager();
        private ObjectLockManager()
        {
        }

        /// <summary>
        /// ObjectLockKey does not override Equals or GetHashCode, so each key is a distinct
        /// Hashtable entry and lookups scan the keys comparing fields instead of indexing.
        /// </summary>
        private Hashtable objectStateTypeholder = new Hashtable();
        private Hashtable objectStateInstanceholder = new Hashtable();

        private void SetState(ObjectStateHelper obj, object contextId)
        {
            if (obj.LockType == EnmLocktType.LockInstance)
                objectStateInstanceholder.Add(new ObjectLockKey { ContextId = contextId, ObjectKey = obj.TargetId }, obj);
            else
                objectStateTypeholder.Add(new ObjectLockKey { ContextId = contextId, ObjectKey = obj.TargetType }, obj);
        }

        public bool CanEdit(ObjectStateHelper obj, object contextId)
        {
            bool rslt = true;
            lock (obj)
            {
                if (obj.LockType == EnmLocktType.LockType)
                {
                    foreach (ObjectLockKey clsKey in objectStateTypeholder.Keys)
                    {
                        // Only an entry with both the same target and the same contextId blocks
                        // the request; entries of other contexts are not checked.
                        if (Equals(clsKey.ObjectKey, obj.TargetType) && Equals(clsKey.ContextId, contextId))
                        {
                            ObjectStateHelper collectObj = (ObjectStateHelper)objectStateTypeholder[clsKey];
                            rslt = false;
                            if (objectStateInstanceholder.Values.Cast<ObjectStateHelper>().Where(itm => itm.TargetType == obj.TargetType).Count() > 0)
                                rslt = false;
                        }
                    }
                }
                else if(obj.LockType == EnmLocktType.LockInstance)
                {
                    foreach (ObjectLockKey clsKey in objectStateInstanceholder.Keys)
                    {
                        // The cast unboxes the key stored from TargetId, so it must hold a long.
                        if (((long)clsKey.ObjectKey == obj.TargetId) && Equals(clsKey.ContextId, contextId))
                        {
                            ObjectStateHelper collectObj = (ObjectStateHelper)objectStateInstanceholder[clsKey];
                            rslt = false;
                            if (objectStateTypeholder.Values.Cast<ObjectStateHelper>().Where(itm => itm.TargetId == obj.TargetId).Count() > 0)
                                rslt = false;
                        }
                    }
                }

                    // A granted request is recorded at once, so a second CanEdit for the same
                    // target and context returns false until ClearLock removes the entry.
                    if (rslt)
                        SetState(obj, contextId);
            }
            return rslt;
        }

        public void ClearLock(ObjectStateHelper obj, object contextId)
        {
            if (obj.LockType == EnmLocktType.LockType)
            {
                // The keys are copied first because removing from a Hashtable while enumerating
                // its Keys throws.
                foreach (ObjectLockKey clsKey in new ArrayList(objectStateTypeholder.Keys))
                {
                    if (Equals(clsKey.ObjectKey, obj.TargetType) && Equals(clsKey.ContextId, contextId))
                    {

                        objectStateTypeholder.Remove(clsKey);
                    }
                }
            }
            else if (obj.LockType == EnmLocktType.LockInstance)
            {
                foreach (ObjectLockKey clsKey in new ArrayList(objectStateInstanceholder.Keys))
                {
                    if (((long)clsKey.ObjectKey == obj.TargetId) && Equals(clsKey.ContextId, contextId))
                    {
                        objectStateInstanceholder.Remove(clsKey);
                    }
                }
            }
        }
        /// <summary>
        /// Clears every lock of every context.
        /// </summary>
        public void ResetLock()
        {
            objectStateInstanceholder.Clear();
            objectStateTypeholder.Clear();
        }
    }
}
