/*
 * Copies entity objects into data transfer objects, the reverse of the DTO projector. Property
 * maps are built from the target DTO. After CopyCore, each copy goes to CreateEntityKeyRef
 * together with its type map, or with no map for single copies. In the CopyAbstracts overloads, a
 * map matches when its Map equals the entity's runtime type; Map is the ClassMap named by a DTO
 * type's ProjectionMapAttribute. The attributed DTO type is the one created or expected.
 */
namespace EnterpriseFramework.Entity.Projection
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Reflection;
    using EnterpriseFramework.Entity.Common.Base;

    internal sealed partial class EF6FromEntityObject : EF6Projector
    {
        public EF6FromEntityObject(ProjectorPolicy policy)
        {
            base.Policy = policy;
        }

        /// <summary>
        /// Only EntityObject sources are accepted. The property map is built from the target DTO
        /// rather than from the source.
        /// </summary>
        public override object Copy(object source, object target)
        {
            if (!(source is EntityObject))
            {
                throw new ProjectionException("Source object must be an EntityObject");
            }
            Type sourceType = source.GetType();
            Type targetType = target.GetType();
            target = this.CopyCore(source, target, PropertyMapHelper.CreateMapOTD(target), sourceType, targetType);
            this.CreateEntityKeyRef(null, source, target);
            return target;
        }

        public override object Copy(object source, object target, Type sourceType, Type targetType)
        {
            if (!(source is EntityObject))
            {
                throw new ProjectionException("Source object must be an EntityObject");
            }
            target = this.CopyCore(source, target, PropertyMapHelper.CreateMapOTD(target), sourceType, targetType);
            this.CreateEntityKeyRef(null, source, target);
            return target;
        }

        /// <summary>
        /// Creates one DTO per entity. The entity's exact runtime type is compared with each map's
        /// Map. The matching DTO type is then created, its Key property (if any) gets
        /// Identity.Instance.Key, and it is filled. Property maps are rebuilt for every new target.
        /// </summary>
        public override object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources)
        {
            if (sources == null)
            {
                throw new ArgumentNullException("sources");
            }
            TypeMap[] typeMaps = base.GetTypeMaps(dtoMappedTypes);
            List<object> list = new List<object>();
            Type sourceType = null;
            if (sources.Length > 0)
            {
                sourceType = sources[0].GetType();
            }
            for (int i = 0; i < sources.Length; i++)
            {
                object source = sources[i];
                sourceType = sources[i].GetType();
                object target = null;
                TypeMap map = null;
                foreach (TypeMap candidate in typeMaps)
                {
                    if (candidate.Map == sourceType)
                    {
                        map = candidate;
                        break;
                    }
                }
                if (map == null)
                {
                    throw new ProjectionException(string.Format("DtoMappedTypes does not have any ProjectionMapAttribute to find map of {0}.", source.GetType().ToString()));
                }
                // Here the direction is reversed: map.Type, the attributed DTO type, is the
                // target.
                Type mapType = map.Type;
                target = Activator.CreateInstance(mapType);
                PropertyInfo info = target.GetType().GetProperty("Key");
                if (info != null)
                {
                    info.SetValue(target, Identity.Instance.Key, new object[0]);
                }
                PropertyMap[] maps = PropertyMapHelper.CreateMapOTD(target);
                target = this.CopyCore(source, target, maps, sourceType, mapType);
                this.CreateEntityKeyRef(map, source, target);
                list.Add(target);
            }
            return list.ToArray();
        }

        private Type getMappedType(Type type)
        {
            object[] customAttributes = type.GetCustomAttributes(typeof (ProjectionMapAttribute), false);
            if ((customAttributes.Length == 1) && ((customAttributes[0] as ProjectionMapAttribute).ClassMap != null))
            {
                return (customAttributes[0] as ProjectionMapAttribute).ClassMap;
            }
            return type;
        }

        /// <summary>
        /// Fills the caller's DTOs in order. Every element uses the type map of the first source's
        /// runtime type. The property map built from the first target is reused for all later ones.
        /// So the arrays are expected to hold one entity type and one DTO type, and each targets[i]
        /// must be exactly that DTO type.
        /// </summary>
        public override object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources, object[] targets)
        {
            if (sources == null)
            {
                throw new ArgumentNullException("sources");
            }
            TypeMap[] typeMaps = base.GetTypeMaps(dtoMappedTypes);
            List<object> list = new List<object>();
            Type sType = null;
            if (sources.Length > 0)
            {
                sType = sources[0].GetType();
            }
            PropertyMap[] maps = null;
            for (int i = 0; i < sources.Length; i++)
            {
                object source = sources[i];
                object target = null;
                TypeMap map = typeMaps.Where<TypeMap>(t => t.Map == sType).FirstOrDefault<TypeMap>();
                if (map == null)
                {
                    throw new ProjectionException(string.Format("DtoMappedTypes does not have any ProjectionMapAttribute to find map of {0}.", source.GetType().ToString()));
                }
                Type type = map.Type;
                if (targets[i].GetType() != type)
                {
                    throw new Exception("Invalid target type");
                }
                target = targets[i];
                if (maps == null)
                {
                    maps = PropertyMapHelper.CreateMapOTD(target);
                }
                target = this.CopyCore(source, target, maps, sType, type);
                this.CreateEntityKeyRef(map, source, target);
                list.Add(target);
            }
            return list.ToArray();
        }
    }
}
