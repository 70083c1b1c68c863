/*
 * Base class for both projection directions. It copies property values between objects by
 * reflection and offers typed and array helpers that all lead into the abstract Copy and
 * CopyAbstracts overloads. CopyCore does the shared work: it drops maps the policy ignores, reads
 * each source value, adapts it to the target property and writes it. Adapting covers enum parsing,
 * nested entity or mapped DTO copies, DateTime trimming and a row-version increase. When a setter
 * fails, it falls back to a private field. Policy and IsUpdateMode are set by the derived
 * constructors and read by CopyCore, IsIgnored and the key helpers.
 */
namespace EnterpriseFramework.Entity.Projection
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Reflection;
    using EnterpriseFramework.Entity.Common.Base;

    public abstract class EF6Projector
    {
        protected EF6Projector()
        {
        }

        public abstract object Copy(object source, object target);
        public abstract object Copy(object source, object target, Type sourceType, Type targetType);
        public abstract object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources);
        public abstract object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources, object[] targets);

        /// <summary>
        /// Virtual hook that the Copy&lt;Target&gt;(source, entityType) helper calls. By default it
        /// just calls Copy.
        /// </summary>
        public virtual object CopyWithType(object source, object target)
        {
            return this.Copy(source, target);
        }

        /// <summary>
        /// Copies each mapped property from source to target and returns the same target object.
        /// The value branches are tried in order, so an enum target is handled before the entity
        /// and type-mismatch cases.
        /// </summary>
        protected object CopyCore(object sourceObject, object targetObject, PropertyMap[] maps, Type sourceType, Type targetType)
        {
            maps = this.filter(maps);
            foreach (PropertyMap map in maps)
            {
                PropertyInfo targetPropertyInfo = Property.ReadPropertyInfo(targetObject, map.Target, true, targetType);
                PropertyInfo sourcePropertyInfo = Property.ReadPropertyInfo(sourceObject, map.Source, true, sourceType);
                object sourceValue;
                // In update mode, a target property marked with ServerDateTimeAttribute ignores
                // the source and takes DateTime.Now. That value then goes through the DateTime
                // trimming below.
                if (!this.IsUpdateMode || !this.HasServerDateAttribute(targetPropertyInfo))
                {
                    sourceValue = sourcePropertyInfo.GetValue(sourceObject, null);
                }
                else
                {
                    sourceValue = DateTime.Now;
                }
                ProjectionMapAttribute attribute = null;
                Type sourceValueType = (sourceValue == null) ? null : sourceValue.GetType();
                // Enum targets are parsed from the value's text, so a name such as "Active" and
                // numeric text such as "2" both work. Text that is neither a member name nor a
                // number makes Enum.Parse throw.
                if (targetPropertyInfo.PropertyType.IsEnum && sourceValue != null)
                {
                    sourceValue = Enum.Parse(targetPropertyInfo.PropertyType, sourceValue.ToString());
                }
                else if ((sourceValue != null) && typeof(EntityObject).IsAssignableFrom(sourceValueType))
                {
                    object targetValue = targetPropertyInfo.GetValue(targetObject, null);
                    // A nested entity is replaced by a fresh copy of the target property's current
                    // type, or of its declared type while it holds no instance.
                    Type entityType = targetValue != null ? targetValue.GetType() : targetPropertyInfo.PropertyType;
                    // A nested copy is made only when the target type carries
                    // ProjectionMapAttribute, using a new entity-to-DTO projector on the same
                    // policy. Otherwise the entity object itself is assigned.
                    if (this.HasAttribute(entityType, out attribute))
                    {
                        object objEntity = Activator.CreateInstance(entityType);
                        if (objEntity.GetType().GetProperty("Key") != null)
                        {
                            objEntity.GetType().GetProperty("Key").SetValue(objEntity, Identity.Instance.Key, new object[0]);
                        }
                        object copied = new EF6FromEntityObject(this.Policy).Copy(sourceValue, objEntity);
                        sourceValue = copied;
                    }
                }
                else if ((sourceValue != null) && (sourceValueType != targetPropertyInfo.PropertyType))
                {
                    object converted = null;
                    // A value whose type carries ProjectionMapAttribute becomes a new instance of
                    // its ClassMap. The copy uses a DTO-to-entity projector created without update
                    // mode. Any other mismatched value is passed on unchanged, and the setter
                    // accepts or rejects it.
                    if  (this.HasAttribute(sourceValueType, out attribute))
                    {
                        Type mapType = attribute.ClassMap;
                        object mapped = Activator.CreateInstance(mapType);
                        if (mapped.GetType().GetProperty("Key") != null)
                        {
                            mapped.GetType().GetProperty("Key").SetValue(mapped, Identity.Instance.Key, new object[0]);
                        }
                        converted = new EF6FromDataTransferObject(this.Policy).Copy(sourceValue, mapped);
                    }
                    else
                    {
                        converted = sourceValue;
                    }
                    // A DateTime equal to MinValue, or with a year at or below the hex constant,
                    // becomes null. Any other DateTime keeps only whole seconds, and the rebuilt
                    // value has DateTimeKind.Unspecified; for example, 10:15:30.750 becomes
                    // 10:15:30.
                    if (sourceValueType == typeof(DateTime))
                    {
                        if (converted != null)
                        {
                            DateTime dtt = (DateTime)converted;
                            if ((dtt == DateTime.MinValue) || (((DateTime)converted).Year <= 0x6d9))
                                converted = null;
                            else
                                converted = new DateTime(((DateTime)converted).Year, ((DateTime)converted).Month, ((DateTime)converted).Day, ((DateTime)converted).Hour, ((DateTime)converted).Minute, ((DateTime)converted).Second, 0);
                        }
                    }
                    sourceValue = converted;
                }
                else if ((sourcePropertyInfo.PropertyType == typeof(DateTime)) || (sourceValueType == typeof(DateTime)))
                {
                    if (sourceValueType == typeof(DateTime))
                    {
                        if (sourceValue != null)
                        {
                            DateTime time = (DateTime)sourceValue;
                            if ((time == DateTime.MinValue) || (((DateTime)sourceValue).Year <= 0x6d9))
                                sourceValue = null;
                            else
                                sourceValue = new DateTime(((DateTime)sourceValue).Year, ((DateTime)sourceValue).Month, ((DateTime)sourceValue).Day, ((DateTime)sourceValue).Hour, ((DateTime)sourceValue).Minute, ((DateTime)sourceValue).Second, 0);
                        }
                    }
                }
                try
                {
                    // Properties whose name ends in _RowVersion are converted with
                    // Convert.ToInt32. An entity-object target gets the source value plus one, so
                    // 5 becomes 6, while a DTO target gets 5.
                    if (targetPropertyInfo.Name.EndsWith("_RowVersion"))
                    {
                        if (targetObject is EntityObject)
                        {
                            targetPropertyInfo.SetValue(targetObject, System.Convert.ToInt32(sourceValue) + 1, null);
                        }
                        else
                        {
                            targetPropertyInfo.SetValue(targetObject, System.Convert.ToInt32(sourceValue), null);
                        }
                    }
                    else
                    {
                        targetPropertyInfo.SetValue(targetObject, sourceValue, null);
                    }
                }
                catch
                {
                    // If the setter throws, the value is written straight into a private field
                    // named "_" plus the target name. If no such field exists, the setter's
                    // exception is rethrown.
                    FieldInfo field = targetObject.GetType().GetField("_" + map.Target, BindingFlags.NonPublic | BindingFlags.Instance);
                    if (field != null)
                    {
                        field.SetValue(targetObject, sourceValue);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return targetObject;
        }

        /// <summary>
        /// Returns the first ProjectionMapAttribute, inherited ones included, and reports whether
        /// there is any.
        /// </summary>
        private bool HasAttribute(
            ICustomAttributeProvider targetProperty, out ProjectionMapAttribute attr)
        {
            object[] customAttributes = targetProperty.GetCustomAttributes(typeof(ProjectionMapAttribute), true);
            if (customAttributes.Length > 0)
                attr = customAttributes[0] as ProjectionMapAttribute;
            else
                attr = null;
            return customAttributes.Length > 0;
        }

        private bool HasServerDateAttribute(ICustomAttributeProvider targetProperty)
        {
            return targetProperty.GetCustomAttributes(typeof(ServerDateTimeAttribute), true).Length > 0;
        }

        private bool IsEntityKeyProperty(ICustomAttributeProvider targetProperty)
        {
            object[] customAttributes = targetProperty.GetCustomAttributes(typeof(EdmScalarPropertyAttribute), true);
            return customAttributes.OfType<EdmScalarPropertyAttribute>().Any<EdmScalarPropertyAttribute>(f => f.EntityKeyProperty);
        }

        /// <summary>
        /// Turns each attributed type into a TypeMap that pairs the type with its ClassMap. A type
        /// with zero or several ProjectionMapAttribute instances is skipped without error;
        /// CopyAbstracts later reports it as a missing map.
        /// </summary>
        protected TypeMap[] GetTypeMaps(System.Type[] targetTypes)
        {
            List<TypeMap> list = new List<TypeMap>();
            foreach (System.Type type in targetTypes)
            {
                object[] customAttributes = type.GetCustomAttributes(typeof(ProjectionMapAttribute), true);
                if (customAttributes.Length != 1)
                {
                    continue;
                }
                TypeMap item = new TypeMap
                {
                    Map = ((ProjectionMapAttribute)customAttributes[0]).ClassMap,
                    Type = type
                };
                list.Add(item);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Keeps, in their original order, every map whose source name IsIgnored does not reject.
        /// </summary>
        private PropertyMap[] filter(PropertyMap[] properties)
        {
            List<PropertyMap> list = new List<PropertyMap>();
            foreach (PropertyMap map in properties)
            {
                if (this.IsIgnored(map.Source))
                {
                    continue;
                }
                bool flag = false;
                flag = Contains(properties, map.Source);
                if (!flag)
                {
                    flag = Contains(properties, map.Target);
                }
                if (!flag)
                {
                    continue;
                }
                list.Add(map);
            }
            return list.ToArray();
        }

        private bool Contains(PropertyMap[] properties, string p)
        {
            foreach (PropertyMap map in properties)
                if (map.Source ==
                    p)
                    return true;
            return false;
        }

        /// <summary>
        /// A name is ignored in two cases: it is in Excludes and excludes are not bypassed, or
        /// includes are not bypassed and it is not in Includes. So with includes active, an empty
        /// Includes list ignores every name.
        /// </summary>
        protected bool IsIgnored(string name)
        {
            if (!this.Policy.BypassExcludes && this.Policy.Excludes.Contains(name))
            {
                return true;
            }
            if (!this.Policy.BypassIncludes && !this.Policy.Includes.Contains(name))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates entityType with its parameterless constructor and puts Identity.Instance.Key
        /// into its Key property if there is one. It then copies into the new object through
        /// CopyWithType.
        /// </summary>
        public virtual object Copy<Target>(object source, Type entityType)
        {
            object objEntity = Activator.CreateInstance(entityType);
            PropertyInfo property = objEntity.GetType().GetProperty("Key");
            if (property != null)
            {
                property.SetValue(objEntity, Identity.Instance.Key, new object[0]);
            }
            return this.CopyWithType(source, objEntity);
        }

        public virtual Target Copy<Target>(object source, object target)
        {
            return (Target) this.Copy(source, target);
        }

        /// <summary>
        /// Target needs a public parameterless constructor. The new instance is filled and then
        /// cast back to Target.
        /// </summary>
        public virtual Target Copy<Target>(object source)
        {
            object target = Activator.CreateInstance<Target>();
            return this.Copy<Target>(source, target);
        }

        /// <summary>
        /// Copies source[i] into target[i] and returns a new array of the results. Types are taken
        /// from the first elements and used for every pair. Two empty arrays return target
        /// unchanged.
        /// </summary>
        public virtual object[] CopyArray(object[] source, object[] target, int a)
        {
            if ((source == null) || (target == null))
            {
                throw new ProjectionException("Neither of source nor target can not be null.");
            }
            if (source.Length != target.Length)
            {
                throw new ProjectionException("Source and target length must be equal.");
            }
            List<object> list = new List<object>();
            if (source.Length == 0)
            {
                return target;
            }
            Type sourceType = source[0].GetType();
            Type targetType = target[0].GetType();
            for (int i = 0; i < target.Length; i++)
            {
                list.Add(this.Copy(source[i], target[i], sourceType, targetType));
            }
            return list.ToArray();
        }

        /// <summary>
        /// Copies into the caller's objects and returns the same target array. CopyCore writes into
        /// each target object and returns it, so the array holds the filled instances.
        /// </summary>
        public virtual Target[] CopyArray<Target>(object[] source, Target[] target)
        {
            if ((source == null) || (target == null))
            {
                throw new ProjectionException("Neither of source nor target can not be null.");
            }
            if (source.Length != target.Length)
            {
                throw new ProjectionException("Source and target length must be equal.");
            }
            object[] objArray = Array.ConvertAll<Target, object>(target, obj => obj);
            object[] objects = this.CopyArray(source, objArray, 1);
            return target;
        }

        /// <summary>
        /// Creates one new Target per source element with its parameterless constructor, then fills
        /// them in pairs.
        /// </summary>
        public virtual Target[] CopyArray<Target>(object[] source)
        {
            if (source == null)
            {
                throw new ProjectionException("Source can not be null or empty.");
            }
            List<Target> list = new List<Target>(source.Length);
            foreach (object item in source)
            {
                list.Add(Activator.CreateInstance<Target>());
            }
            return this.CopyArray<Target>(source, list.ToArray());
        }

        /// <summary>
        /// Each target element must already be a Target, or Cast throws InvalidCastException.
        /// </summary>
        public virtual Target[] CopyArray<Target>(object[] source, object[] target)
        {
            if (source == null)
                throw new ProjectionException("Source can not be null or empty.");
            return this.CopyArray<Target>(source, target.Cast<Target>().ToArray<Target>());
        }

        /// <summary>
        /// Casts each result of the non-generic overload to TargetBaseType. A result of any other
        /// type throws InvalidCastException.
        /// </summary>
        public virtual TargetBaseType[] CopyAbstracts<TargetBaseType>(Type[] mapperTypes, object[] sources, object[] targets)
        {
            object[] source = this.CopyAbstracts(mapperTypes, sources, targets);
            return Array.ConvertAll<object, TargetBaseType>(source, obj => (TargetBaseType)obj);
        }

        public virtual TargetBaseType[] CopyAbstracts<TargetBaseType>(Type[] mapperTypes, object[] sources)
        {
            object[] source = this.CopyAbstracts(mapperTypes, sources);
            return Array.ConvertAll<object, TargetBaseType>(source, obj => (TargetBaseType) obj);
        }

        protected ProjectorPolicy Policy { get; set; }

        protected bool IsUpdateMode { get; set; }

        /// <summary>
        /// Pairs an attributed type (Type) with the ClassMap of its ProjectionMapAttribute (Map).
        /// Which side is the source depends on the projector's direction.
        /// </summary>
        protected class TypeMap
        {
            public Type Map { get; set; }
            public Type Type { get; set; }
        }
    }
}
