/*
 * Copies DTOs into entity objects. The property pairs come from the PropertyMapAttribute marks on
 * the DTO type, and CopyCore moves the values. Afterwards the target's EntityKey and the EntityKey
 * of each navigation reference are filled from DTO properties marked with EntityKeyAttribute and
 * EntityRefAttribute. Both key steps read the shared policy: CreateEntityKey or
 * CreateEntityReference set to false skips them, and the include/exclude lists can skip keys that
 * have no same-named target property. CopyAbstracts picks each target type from the
 * ProjectionMapAttribute pairs on the listed DTO types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Reflection;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.Projection
{

    /// <summary>
    /// کپی کردن DTO به شی بار 
    /// </summary>
    sealed internal class FromDataTransferObject : Projector
    {
        public FromDataTransferObject(ProjectorPolicy policy)
        {
            this.Policy = policy;
        }
        public FromDataTransferObject(ProjectorPolicy policy, bool isUpdateMode)
        {
            this.Policy = policy;
            this.IsUpdateMode = isUpdateMode;
        }

        /// <summary>
        /// An EntityObject source is refused before any map is built. The key steps run after
        /// CopyCore and receive no TypeMap, so when the DTO has several key properties
        /// CreateEntityKey chooses among them by the target's runtime type.
        /// </summary>
        public override object Copy(object source, object target, Type sourceType, Type targetType)
        {
            if (source is EntityObject)
                throw new ProjectionException("Source object can not be EntityObject");
            target = CopyCore(source, target, PropertyMapHelper.CreateMapDTO(source), sourceType, targetType);

            CreateEntityKey(null, target, source, sourceType);
            CreateReferenceEntityKey(target, source, sourceType);
            return target;
        }

        /// <summary>
        /// Sets target.EntityKey from the source's EntityKeyAttribute properties. With a map, only
        /// attributes whose ReferenceEntityType is assignable from map.Map are used. Without a map
        /// and with more than one key property, a map is built from the first attribute matching
        /// the target's type. Example: DTO properties OrderId (ReferenceEntityType Order) and
        /// CustomerId (Customer) copied into an Order give map.Map = Order, so only OrderId yields
        /// the key. If neither matched, a ProjectionException reports the ambiguity.
        /// </summary>
        private void CreateEntityKey(Projector.TypeMap map, object target, object source, Type sourceType)
        {
            if (!this.Policy.CreateEntityKey) return; 
            var founds = new PropertyFinder().ListFoundProperty(typeof(EntityKeyAttribute), source, sourceType);
            if (founds.Length > 1 && map == null)
            {
                foreach (var found in founds)
                {
                    var clit = found.Attribute as EntityKeyAttribute;
                    if (clit.ReferenceEntityType == target.GetType() || clit.ReferenceEntityType.IsAssignableFrom(target.GetType()))
                    {
                        map = new Projector.TypeMap();
                        map.Map  = target.GetType();
                        map.Type = sourceType;
                        break;
                    }
                }
                if (map == null)
                    throw new ProjectionException(string.Format("Ambiguity in mapping the EntityKey, type of {0} has {1} property with EntityKeyAttribute.",
                        source.GetType(), founds.Length));
            }

            // With a single key property and no map, its ReferenceEntityType is not checked. Each
            // accepted property writes EntityKey again, so the last one found wins.
            if (founds.Length > 0)
            {
                foreach (var found in founds)
                {
                    var attr = found.Attribute as EntityKeyAttribute;
                    if (map != null && !attr.ReferenceEntityType.IsAssignableFrom(map.Map))
                        continue;
                    var value = found.PropertyInfo.GetValue(source, null);
                    var key = attr.KeyName == null ? found.PropertyInfo.Name : attr.KeyName;
                    // The EntityKey constructor receives the attribute's Container as the
                    // qualified entity set name, KeyName (or the property's own name) as the
                    // member name, and the DTO value.
                    var entityKey = new System.Data.EntityKey(attr.Container, key, value);
                    var propertyName = "EntityKey";
                    // A key is skipped only when the target has no property of that name and the
                    // policy also ignores the name. A key whose name exists as a property on the
                    // target is used even if it is excluded.
                    if (Property.ReadPropertyInfo(target, key, false) == null && this.IsIgnored(key))
                        continue;
                    var targetProperty = Property.ReadPropertyInfo(target, propertyName, false);
                    if (targetProperty == null)
                        continue;
                    targetProperty.SetValue(target, entityKey, null);
                }
            }
        }

        /// <summary>
        /// For each EntityRefAttribute property, builds an EntityKey from its value and writes it
        /// into the EntityKey of the target's navigation reference. That reference is found by the
        /// name ReferenceEntityType.Name plus "Reference", so ReferenceEntityType Customer gives
        /// CustomerReference. References the target lacks are skipped.
        /// </summary>
        private void CreateReferenceEntityKey(object target, object source, Type sourceType)
        {

            if (!this.Policy.CreateEntityReference) return;

            var founds = new PropertyFinder().ListFoundProperty(typeof(EntityRefAttribute), source, target.GetType());
            if (founds.Length > 0)
            {
                foreach (var found in founds)
                {
                    var attr = found.Attribute as EntityRefAttribute;
                    var value = found.PropertyInfo.GetValue(source, null);
                    var key = attr.KeyName == null ? found.PropertyInfo.Name : attr.KeyName;
                    var entityKey = new EntityKey(attr.Container, key, value);
                    var propertyName = (string)null;
                    propertyName = (string)attr.ReferenceEntityType.Name + "Reference";
                    if (Property.ReadPropertyInfo(target, propertyName, false) == null
                        && (IsIgnored(key) ))
                        continue;
                    var targetProperty = Property.ReadPropertyInfo(target, propertyName, false);
                    if (targetProperty == null)
                        continue;
                    var entityRefence = targetProperty.GetValue(target, null);
                    Property.ReadPropertyInfo(entityRefence, "EntityKey", true).SetValue(entityRefence, entityKey, null);
                }
            }
        }        

        public override object Copy(object source, object target)
        {
            if (source is EntityObject)
                throw new ProjectionException("Source object can not be EntityObject");
            var sourceType = source.GetType();
            target = CopyCore(source, target, PropertyMapHelper.CreateMapDTO(source), source.GetType(), target.GetType());
            CreateEntityKey(null, target, source, sourceType);
            CreateReferenceEntityKey(target, source, sourceType);
            return target;
        }

        /// <summary>
        /// Creates a new target for each source, using the ProjectionMapAttribute maps found on
        /// dtoMappedTypes. The source type and the property map are taken from each element in
        /// turn.
        /// </summary>
        public override object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources)
        {
            if (sources == null)
                throw new ArgumentNullException("sources");
            var mappers = this.GetTypeMaps(dtoMappedTypes);
            List<object> targets = new List<object>();

            for (int i = 0; i < sources.Length; i++)
            {
                var source = sources[i];
                Type sType = source.GetType();
                PropertyMap[] maps = PropertyMapHelper.CreateMapDTO(source);
                object target = null;
                // TypeMap.Type must equal the source's runtime type exactly. A source whose own
                // type is not listed in dtoMappedTypes with a ProjectionMapAttribute ends in the
                // ProjectionException below, even if a base type is listed.
                var typeMap = mappers.Where(t => t.Type == sType).FirstOrDefault();
                if (typeMap == null)
                    throw new ProjectionException(string.Format("DtoMappedTypes does not have any ProjectionMapAttribute to find map of {0}.", source.GetType()));
                Type targetType = typeMap.Map;
                target = Activator.CreateInstance(targetType);
                PropertyInfo[] targetProPerties = targetType.GetProperties();
                // A target with a Key property gets Identity.Instance.Key before the copy, so a
                // Key mapped from the DTO would then overwrite it.
                if (target.GetType().GetProperty("Key") != null)
                    target.GetType().GetProperty("Key").SetValue(target, Identity.Instance.Key, null);
                target = CopyCore(source, target, maps, sType, targetType);
                // Here the reference keys are set before the entity key. CreateEntityKey receives
                // the TypeMap, so only key attributes whose ReferenceEntityType fits the mapped
                // entity type are used.
                CreateReferenceEntityKey(target, source, sType);
                CreateEntityKey(typeMap, target, source, sType);
                targets.Add(target);
            }
            return targets.ToArray();
        }

        /// <summary>
        /// Works like the overload that creates targets, but copies into the caller's targets,
        /// matched by index. Each targets[i] must be exactly of the mapped type. A targets array
        /// shorter than sources ends in IndexOutOfRangeException, and no Key is assigned on this
        /// path.
        /// </summary>
        public override object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources, object[] targets)
        {
            if (sources == null)
                throw new ArgumentNullException("sources");
            var mappers = this.GetTypeMaps(dtoMappedTypes);
            List<object> resultTargets = new List<object>();


            for (int i = 0; i < sources.Length; i++)
            {
                var source = sources[i];
                Type sType = source.GetType();
                PropertyMap[] maps = PropertyMapHelper.CreateMapDTO(source);
                var target = (object)null;
                TypeMap typeMap = null;
                foreach (TypeMap t in mappers)
                {
                    if (t.Type == sType)
                    {
                        typeMap = t;
                        break;
                    }
                }
                if (typeMap == null)
                    throw new ProjectionException(string.Format("DtoMappedTypes does not have any ProjectionMapAttribute to find map of {0}.", source.GetType()));
                var targetType = typeMap.Map;
                if (targets[i].GetType() != targetType)
                    throw new Exception("Invalid target type");
                target = targets[i];
                target = CopyCore(source, target, maps, sType, targetType);
                CreateReferenceEntityKey(target, source, sType);
                CreateEntityKey(typeMap, target, source, sType);
                resultTargets.Add(target);
            }
            return resultTargets.ToArray();
        }
    }
}
