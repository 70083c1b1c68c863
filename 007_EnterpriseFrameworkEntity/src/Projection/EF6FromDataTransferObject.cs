/*
 * Copies data transfer objects into entity objects, then fills Entity Framework EntityKey values
 * from properties marked with EntityKeyAttribute and EntityRefAttribute. Each public method first
 * rejects or type-checks its input. It then runs the shared CopyCore with a property map built
 * from the source. Last, it writes the entity's own key and its reference keys, each gated by a
 * flag on the shared ProjectorPolicy. The CopyAbstracts overloads handle mixed arrays: each source
 * finds its target type through the ProjectionMapAttribute of the matching type in dtoMappedTypes,
 * and that type map also decides which key attribute applies.
 */
namespace EnterpriseFramework.Entity.Projection
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Reflection;
    using EnterpriseFramework.Entity.Common.Base;

    internal sealed class EF6FromDataTransferObject : EF6Projector
    {
        public EF6FromDataTransferObject(ProjectorPolicy policy)
        {
            base.Policy = policy;
        }

        public EF6FromDataTransferObject(ProjectorPolicy policy, bool isUpdateMode)
        {
            base.Policy = policy;
            base.IsUpdateMode = isUpdateMode;
        }

        /// <summary>
        /// Entity objects are refused here. The caller-given types steer CopyCore's property
        /// lookups. The entity key is then built with no type map, which lets CreateEntityKey
        /// choose among several key attributes by the target's runtime type.
        /// </summary>
        public override object Copy(object source, object target, Type sourceType, Type targetType)
        {
            if (source is EntityObject)
            {
                throw new ProjectionException("Source object can not be EntityObject");
            }
            target = this.CopyCore(source, target, PropertyMapHelper.CreateMapDTO(source), sourceType, targetType);
            this.CreateEntityKey(null, target, source, sourceType);
            this.CreateReferenceEntityKey(target, source, sourceType);
            return target;
        }

        public override object Copy(object source, object target)
        {
            if (source is EntityObject)
            {
                throw new ProjectionException("Source object can not be EntityObject");
            }
            // Types come from the runtime objects here, so a null source or target throws a
            // NullReferenceException before anything is copied.
            Type sourceType = source.GetType();
            target = this.CopyCore(source, target, PropertyMapHelper.CreateMapDTO(source), source.GetType(), target.GetType());
            this.CreateEntityKey(null, target, source, sourceType);
            this.CreateReferenceEntityKey(target, source, sourceType);
            return target;
        }

        /// <summary>
        /// Builds one new target per source. The source's exact runtime type must equal a Type in
        /// the maps built from dtoMappedTypes, and that entry's Map type is instantiated. A
        /// subclass of a listed type does not match, and a null element throws on GetType.
        /// </summary>
        public override object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources)
        {
            if (sources == null)
            {
                throw new ArgumentNullException("sources");
            }
            TypeMap[] typeMaps = base.GetTypeMaps(dtoMappedTypes);
            List<object> list = new List<object>();
            for (int i = 0; i < sources.Length; i++)
            {
                object source = sources[i];
                Type sType = source.GetType();
                PropertyMap[] maps = PropertyMapHelper.CreateMapDTO(source);
                object target = null;
                TypeMap map = typeMaps.Where<TypeMap>(t => t.Type == sType).FirstOrDefault<TypeMap>();
                if (map == null)
                {
                    throw new ProjectionException(string.Format("DtoMappedTypes does not have any ProjectionMapAttribute to find map of {0}.", source.GetType().ToString()));
                }
                Type mapType = map.Map;
                // Any property named Key on the new target is seeded from Identity.Instance.Key
                // before CopyCore writes the mapped properties.
                target = Activator.CreateInstance(mapType);
                if (target.GetType().GetProperty("Key") != null)
                {
                    target.GetType().GetProperty("Key").SetValue(target, Identity.Instance.Key, new object[0]);
                }
                target = this.CopyCore(source, target, maps, sType, mapType);
                // Here reference keys are written before the entity key. The matched map is passed
                // along, so only key attributes whose ReferenceEntityType fits map.Map are used.
                this.CreateReferenceEntityKey(target, source, sType);
                this.CreateEntityKey(map, target, source, sType);
                list.Add(target);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Sets the target's EntityKey property from source properties marked with
        /// EntityKeyAttribute, but only when Policy.CreateEntityKey is on. With no map and several
        /// such properties, the first attribute whose ReferenceEntityType the target can be
        /// assigned to creates a map for the target type; if none fits, a ProjectionException
        /// reports the ambiguity. Example: a DTO has OrderId = 7 marked for Order and CustomerId
        /// marked for Customer. Copied into an Order, it keeps only OrderId and writes
        /// EntityKey(Container, "OrderId", 7).
        /// </summary>
        private void CreateEntityKey(TypeMap map, object target, object source, Type sourceType)
        {
            if (base.Policy.CreateEntityKey)
            {
                FoundProperty[] propertyArray = new PropertyFinder().ListFoundProperty(typeof (EntityKeyAttribute), source, sourceType);
                if ((propertyArray.Length > 1) && (map == null))
                {
                    foreach (FoundProperty property in propertyArray)
                    {
                        EntityKeyAttribute attribute = property.Attribute as EntityKeyAttribute;
                        if ((attribute.ReferenceEntityType == target.GetType()) || attribute.ReferenceEntityType.IsAssignableFrom(target.GetType()))
                        {
                            map = new TypeMap();
                            map.Map = target.GetType();
                            map.Type = sourceType;
                            break;
                        }
                    }
                    if (map == null)
                    {
                        throw new ProjectionException(string.Format("Ambiguity in mapping the EntityKey, type of {0} has {1} property with EntityKeyAttribute.", source.GetType(), propertyArray.Length));
                    }
                }
                // With exactly one key property and no map, no type filter applies, so that key is
                // written whatever the target type is. When several attributes pass the filter,
                // each one overwrites EntityKey and the last one wins.
                if (propertyArray.Length > 0)
                {
                    foreach (FoundProperty keyProperty in propertyArray)
                    {
                        object value;
                        EntityKeyAttribute keyAttribute = keyProperty.Attribute as EntityKeyAttribute;
                        if ((map != null) && !keyAttribute.ReferenceEntityType.IsAssignableFrom(map.Map))
                        {
                            continue;
                        }
                        try
                        {
                            value = keyProperty.PropertyInfo.GetValue(source, null);
                        }
                        catch
                        {
                            throw;
                        }
                        // KeyName, when set, replaces the property name as the key member name.
                        // Container is passed as the entity set name of the new EntityKey.
                        string keyName = (keyAttribute.KeyName == null) ? keyProperty.PropertyInfo.Name : keyAttribute.KeyName;
                        EntityKey key = new EntityKey(keyAttribute.Container, keyName, value);
                        string name = "EntityKey";
                        // A key is skipped only when the target has no property of that name and
                        // the policy also ignores the name. A target without an EntityKey property
                        // is skipped without error.
                        if ((Property.ReadPropertyInfo(target, keyName, false) == null) && base.IsIgnored(keyName))
                        {
                            continue;
                        }
                        PropertyInfo info = Property.ReadPropertyInfo(target, name, false);
                        if (info == null)
                        {
                            continue;
                        }
                        info.SetValue(target, key, null);
                    }
                }
            }
        }

        /// <summary>
        /// When Policy.CreateEntityReference is on, each source value marked with
        /// EntityRefAttribute becomes an EntityKey on the target property named after
        /// ReferenceEntityType plus "Reference". Example: ReferenceEntityType Customer with
        /// CustomerId = 3 writes EntityKey(Container, "CustomerId", 3) into
        /// target.CustomerReference.EntityKey.
        /// </summary>
        private void CreateReferenceEntityKey(object target, object source, Type sourceType)
        {
            if (base.Policy.CreateEntityReference)
            {
                FoundProperty[] propertyArray = new PropertyFinder().ListFoundProperty(typeof (EntityRefAttribute), source, target.GetType());
                if (propertyArray.Length > 0)
                {
                    foreach (FoundProperty property in propertyArray)
                    {
                        object value;
                        EntityRefAttribute attribute = property.Attribute as EntityRefAttribute;
                        try
                        {
                            value = property.PropertyInfo.GetValue(source, null);
                        }
                        catch
                        {
                            throw;
                        }
                        string keyName = (attribute.KeyName == null) ? property.PropertyInfo.Name : attribute.KeyName;
                        EntityKey key = new EntityKey(attribute.Container, keyName, value);
                        string name = null;
                        name = attribute.ReferenceEntityType.Name + "Reference";
                        if ((Property.ReadPropertyInfo(target, name, false) == null) && base.IsIgnored(keyName))
                        {
                            continue;
                        }
                        PropertyInfo info = Property.ReadPropertyInfo(target, name, false);
                        if (info == null)
                        {
                            continue;
                        }
                        // The reference object already held by the target is read, and only its
                        // EntityKey is replaced; no new reference object is created.
                        object reference = info.GetValue(target, null);
                        Property.ReadPropertyInfo(reference, "EntityKey", true).SetValue(reference, key, null);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same per-source mapping as the two-argument overload, but copies into the
        /// caller's targets in order. Each targets[i] must be exactly the mapped type, or a plain
        /// Exception is thrown. No Key seeding happens, because the target already exists.
        /// </summary>
        public override object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources, object[] targets)
        {
            if (sources == null)
            {
                throw new ArgumentNullException("sources");
            }
            TypeMap[] typeMaps = base.GetTypeMaps(dtoMappedTypes);
            List<object> list = new List<object>();
            for (int i = 0; i < sources.Length; i++)
            {
                object source = sources[i];
                Type sType = source.GetType();
                PropertyMap[] maps = PropertyMapHelper.CreateMapDTO(source);
                object target = null;
                TypeMap map = null;
                foreach (TypeMap candidate in typeMaps)
                {
                    if (candidate.Type == sType)
                    {
                        map = candidate;
                        break;
                    }
                }
                if (map == null)
                {
                    throw new ProjectionException(string.Format("DtoMappedTypes does not have any ProjectionMapAttribute to find map of {0}.", source.GetType().ToString()));
                }
                Type type = map.Map;
                if (targets[i].GetType() != type)
                {
                    throw new Exception("Invalid target type");
                }
                target = targets[i];
                target = this.CopyCore(source, target, maps, sType, type);
                this.CreateReferenceEntityKey(target, source, sType);
                this.CreateEntityKey(map, target, source, sType);
                list.Add(target);
            }
            return list.ToArray();
        }
    }
}
