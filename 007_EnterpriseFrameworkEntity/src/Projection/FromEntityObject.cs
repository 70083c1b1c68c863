/*
 * Copies entity objects into DTOs. The property map is built from the DTO (target) type: its
 * marked properties are the targets, and the attribute names, when given, name the entity's
 * properties. CopyCore moves the values, and then CreateEntityKeyRef runs with the source and
 * target. CopyAbstracts reverses the lookup of the DTO direction: the entity type is matched
 * against TypeMap.Map, and the DTO type TypeMap.Type is created or expected.
 */
using System;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Reflection;

namespace EnterpriseFramework.Entity.Projection
{

    /// <summary>
    /// کپی کردن شی بار به DTO
    /// </summary>
    sealed internal partial class FromEntityObject : Projector
    {
        public FromEntityObject(ProjectorPolicy policy)
        {
            this.Policy = policy;
        }

        /// <summary>
        /// Only EntityObject sources are accepted. The types come from the runtime objects, and no
        /// TypeMap is passed on.
        /// </summary>
        public override object Copy(object source, object target)
        {
            if (!(source is EntityObject))
                throw new ProjectionException("Source object must be an EntityObject");
            var sourceType = source.GetType();
            var targetType = target.GetType();
            target = CopyCore(source, target, PropertyMapHelper.CreateMapOTD(target), sourceType, targetType);
            CreateEntityKeyRef(null, source, target);
            return target;
        }

        public override object Copy(object source, object target, Type sourceType, Type targetType)
        {
            if (!(source is EntityObject))
                throw new ProjectionException("Source object must be an EntityObject");
            target = CopyCore(source, target, PropertyMapHelper.CreateMapOTD(target), sourceType, targetType);
            CreateEntityKeyRef(null, source, target);
            return target;
        }

        public override object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources)
        {
            if (sources == null)
                throw new ArgumentNullException("sources");
            var mappers = this.GetTypeMaps(dtoMappedTypes);
            var targets = new System.Collections.Generic.List<object>();
            Type sourceType = null;
            if (sources.Length > 0)
                sourceType = sources[0].GetType();
            for (int i = 0; i < sources.Length; i++)
            {
                var source = sources[i];
                // Each element's own runtime type is looked up, so mixed entity types work as long
                // as each one is the ClassMap of some listed DTO type. The first matching TypeMap
                // wins.
                sourceType = sources[i].GetType();
                var target = (object)null;
                TypeMap typeMap = null;
                foreach (TypeMap t in mappers)
                {
                    if (t.Map == sourceType)
                    {
                        typeMap = t;
                        break;
                    }
                }
                if (typeMap == null)
                    throw new ProjectionException(string.Format("DtoMappedTypes does not have any ProjectionMapAttribute to find map of {0}.", source.GetType()));
                
                var targetType = typeMap.Type;
                // The DTO type needs a parameterless constructor for Activator.CreateInstance. A
                // Key property, if present, gets Identity.Instance.Key before the copy.
                target = Activator.CreateInstance(targetType);
                PropertyInfo info = target.GetType().GetProperty("Key");
                if (info != null)
                    info.SetValue(target, EnterpriseFramework.Entity.Common.Base.Identity.Instance.Key, null);
                // The map is built for each created target, and PropertyMapHelper caches it by DTO
                // type.
                var maps = PropertyMapHelper.CreateMapOTD(target);
                target = CopyCore(source, target, maps, sourceType, targetType);
                this.CreateEntityKeyRef(typeMap, source, target);
                targets.Add(target);
            }
            return targets.ToArray();
        }

        /// <summary>
        /// Unlike the overload above, the type lookup and the property map are fixed by the first
        /// source and the first target. Every source is therefore expected to share one entity
        /// type, and every target one DTO type. Each targets[i] must still be exactly of the mapped
        /// DTO type.
        /// </summary>
        public override object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources, object[] targets)
        {
            if (sources == null)
                throw new ArgumentNullException("sources");
            var mappers = this.GetTypeMaps(dtoMappedTypes);
            System.Collections.Generic.List<object> resultTargets = new System.Collections.Generic.List<object>();
            Type sourceType = null;
            if (sources.Length > 0)
                sourceType = sources[0].GetType();
            PropertyMap[] maps = null;
            for (int i = 0; i < sources.Length; i++)
            {
                var source = sources[i];
                var target = (object)null;
                var typeMap = mappers.Where(t => t.Map == sourceType).FirstOrDefault();
                if (typeMap == null)
                    throw new ProjectionException(string.Format("DtoMappedTypes does not have any ProjectionMapAttribute to find map of {0}.", source.GetType()));
                var targetType = typeMap.Type;
                if (targets[i].GetType() != targetType)
                    throw new Exception("Invalid target type");
                target = targets[i];
                if (maps == null)
                    maps = PropertyMapHelper.CreateMapOTD(target);
                target = CopyCore(source, target, maps, sourceType, targetType);
                CreateEntityKeyRef(typeMap, source, target);
                resultTargets.Add(target);
            }
            return resultTargets.ToArray();
        }

        /// <summary>
        /// Returns the ClassMap of a ProjectionMapAttribute declared directly on the type;
        /// inherited attributes are not read. Returns the type itself when there is no single such
        /// attribute or its ClassMap is null.
        /// </summary>
        private Type getMappedType(Type type)
        {
            object[] attrs = type.GetCustomAttributes(typeof(ProjectionMapAttribute), false);
            if (attrs.Length == 1 && (attrs[0] as ProjectionMapAttribute).ClassMap != null)
                return (attrs[0] as ProjectionMapAttribute).ClassMap;
            return type;
        }


    }
}
