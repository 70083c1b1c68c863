/*
 * Base class for the two copy directions. Subclasses choose the property map and the key handling,
 * while CopyCore performs the per-property transfer through reflection. CopyCore filters the map
 * through the shared ProjectorPolicy, converts enums, and projects nested entity or DTO values
 * with new projectors built on the same policy. It also trims DateTime values to whole seconds and
 * adjusts _RowVersion counters. The generic and array helpers create targets or cast results
 * around the abstract Copy and CopyAbstracts overloads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Data.Objects.DataClasses;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.Projection
{
    /// <summary>
    /// Provides the necessary methods for the projection operation.
    /// </summary>
    public abstract class Projector
    {
        #region Copy
        /// <summary>
        /// Copies the source object to the target object.
        /// </summary>
        /// <param name="source">An object to copy as the source.</param>
        /// <param name="target">An object to copy as the target.</param>
        /// <returns>The copied target.</returns>
        public abstract object Copy(object source, object target);

        /// <summary>
        /// Copies the source object to the target object.
        /// </summary>
        /// <param name="source">An object to copy as the source.</param>
        /// <param name="target">An object to copy as the target.</param>
        /// <returns>The copied target.</returns>
        public abstract object Copy(object source, object target, Type sourceType, Type targetType);

        /// <summary>
        /// Creates one target per source, choosing each target type from the ProjectionMapAttribute
        /// pairs on dtoMappedTypes.
        /// </summary>
        public abstract object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources);


        /// <summary>
        /// Copies each source into targets[i] at the same index instead of creating new targets.
        /// </summary>
        public abstract object[] CopyAbstracts(Type[] dtoMappedTypes, object[] sources, object[] targets);
        #endregion

        #region Protected properties and methods

        /// <summary>
        /// Gets the target projection policy.
        /// </summary>
        protected ProjectorPolicy Policy
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the UpdateMode field.
        /// </summary>
        protected bool IsUpdateMode
        {
            get;
            set;
        }


        /// <summary>
        /// For every map left after filtering, reads map.Source from the source, converts the
        /// value, and writes it to map.Target on the target. The target object is changed in place
        /// and returned.
        /// </summary>
        protected object CopyCore(object sourceObject, object targetObject, PropertyMap[] maps, Type sourceType, Type targetType)
        {
            maps = this.filter(maps);

            foreach (var map in maps)
            {
                var targetProperty = Property.ReadPropertyInfo(targetObject, map.Target, true, targetType);
                var sourceProperty = Property.ReadPropertyInfo(sourceObject, map.Source, true, sourceType);

                object value;

                // In the DTO-to-entity direction and outside update mode, a ServerDateTime source
                // property is not read; the target receives the current local time. The projector
                // built by EntityProjector() and the nested ones created below all have
                // IsUpdateMode false.
                if (!this.IsUpdateMode && this is FromDataTransferObject && HasServerDateAttribute(sourceProperty))
                {
                    value = DateTime.Now;
                }
                else
                {
                    value = sourceProperty.GetValue(sourceObject, null);
                }
                ProjectionMapAttribute pma = null;
                Type valueType = value == null ? null : value.GetType();
                if (targetProperty.PropertyType.IsEnum && value != null)
                {
                    // Enum targets are parsed from the value's text, which may be a member name or
                    // a number. An int 2 becomes the enum value 2, and a name matching no member
                    // throws ArgumentException.
                    value = Enum.Parse(targetProperty.PropertyType, value.ToString());
                }
                else if ((value != null) && ((typeof(EntityObject).IsAssignableFrom(valueType))))
                {
                    // An entity value is projected only when the target property's type carries
                    // ProjectionMapAttribute. That type is the runtime type of the value the
                    // property currently holds, or else the declared type. Otherwise the entity
                    // itself is assigned.
                    var targetPropertyValue = targetProperty.GetValue(targetObject, null);
                    var targetTypeOfProperty = targetPropertyValue != null ? targetPropertyValue.GetType() : targetProperty.PropertyType;
                    if (HasAttribute(targetTypeOfProperty, out pma))
                    {
                        // A fresh instance is created and filled through a FromEntityObject
                        // sharing this policy, so any object already held by the target property
                        // is replaced rather than updated.
                        object t = Activator.CreateInstance(targetTypeOfProperty); ;
                        if (t.GetType().GetProperty("Key") != null)
                            t.GetType().GetProperty("Key").
                                SetValue(t, Identity.Instance.Key, null);
                        var tempValue = new FromEntityObject(this.Policy).Copy(value, t);
                        value = tempValue;
                    }
                }
                else if ((value != null) && (valueType != targetProperty.PropertyType))
                {
                    object tempValue = null;
                    if (HasAttribute(valueType, out pma))
                    {
                        var targetTypeOfProperty = pma.ClassMap;
                        object t = Activator.CreateInstance(targetTypeOfProperty); ;
                        if (t.GetType().GetProperty("Key") != null)
                            t.GetType().GetProperty("Key").
                                SetValue(t, Identity.Instance.Key, null);
                        tempValue = new FromDataTransferObject(this.Policy).Copy(value, t);
                    }
                    else
                        tempValue = value;
                    // A DateTime going into a property of another declared type, such as
                    // DateTime?, becomes null when its year is below 1754, DateTime.MinValue
                    // included. Otherwise it loses its milliseconds: 10:15:42.750 is stored as
                    // 10:15:42.000, and the rebuilt value has DateTimeKind Unspecified.
                    if (valueType == typeof(DateTime))
                    {
                        if (tempValue != null)
                        {
                            var date = (DateTime)tempValue;
                            if (date == DateTime.MinValue || date.Year < 1754)
                                tempValue = null;
                            else
                                tempValue = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, 0);
                        }
                    }
                    value = tempValue;
                }
                else if (sourceProperty.PropertyType == typeof(DateTime) || valueType == typeof(DateTime))
                {
                    if (valueType == typeof(DateTime))
                    {
                        if (value != null)
                        {
                            var date = (DateTime)value;
                            if (date.Year < 1754)
                                value = null;
                            else
                                value = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, 0);
                        }
                    }
                }
                try
                {
                    // Properties whose names end in _RowVersion are written as Int32. An entity
                    // target receives the value plus one; any other target receives the value
                    // unchanged. A DTO holding 5 gives the entity 6, and a null converts to 0 and
                    // so gives 1.
                    if (targetProperty.Name.EndsWith("_RowVersion"))
                    {
                        if (targetObject is EntityObject)
                            targetProperty.SetValue(targetObject, Convert.ToInt32(value) + 1, null);
                        else
                            targetProperty.SetValue(targetObject, Convert.ToInt32(value), null);
                    }
                    else
                        targetProperty.SetValue(targetObject, value, null);
                }
                catch
                {
                    // If the property setter fails, the value is written to a non-public field
                    // named "_" plus the target name. If no such field exists, the setter's
                    // exception is rethrown.
                    var f = targetObject.GetType().GetField("_" + map.Target, BindingFlags.NonPublic | BindingFlags.Instance);
                    if (f != null)
                        f.SetValue(targetObject, value);
                    else
                        throw;
                }
            }

            return targetObject;
        }

        /// <summary>
        /// Reads ProjectionMapAttribute, counting inherited attributes, and hands out the first one
        /// found, or null when there is none.
        /// </summary>
        private bool HasAttribute(ICustomAttributeProvider targetProperty, out ProjectionMapAttribute attr)
        {
            var attrs = targetProperty.GetCustomAttributes(typeof(ProjectionMapAttribute), true);
            if (attrs.Length > 0)
                attr = attrs[0] as ProjectionMapAttribute;
            else
                attr = null;
            return attrs.Length > 0;
        }

        private bool HasServerDateAttribute(ICustomAttributeProvider targetProperty)
        {
            var attrs = targetProperty.GetCustomAttributes(typeof(ServerDateTimeAttribute), true);
            return attrs.Length > 0;
        }

        /// <summary>
        /// Returns true when any EdmScalarPropertyAttribute on the member is marked as an entity
        /// key property.
        /// </summary>
        private bool IsEntityKeyProperty(ICustomAttributeProvider targetProperty)
        {
            var attrs = targetProperty.GetCustomAttributes(typeof(EdmScalarPropertyAttribute), true);
            var result = attrs.OfType<EdmScalarPropertyAttribute>().Any(f => f.EntityKeyProperty);
            return result;
        }

        /// <summary>
        /// Pairs each given type with the ClassMap of its ProjectionMapAttribute, counting
        /// inherited attributes. A type that does not have exactly one such attribute is left out.
        /// In each pair, Type is the listed type and Map is its ClassMap.
        /// </summary>
        protected TypeMap[] GetTypeMaps(Type[] targetTypes)
        {
            var typeMaps = new List<TypeMap>();
            foreach (var type in targetTypes)
            {
                var attrs = type.GetCustomAttributes(typeof(ProjectionMapAttribute), true);
                if (attrs.Length == 1 == false) continue;
                typeMaps.Add(
                    new TypeMap()
                    {
                        Map = ((ProjectionMapAttribute)attrs[0]).ClassMap,
                        Type = type
                    }
                    );
            }
            return typeMaps.ToArray();
        }
        /// <summary>
        /// Drops every map whose source name the policy ignores. The remaining maps keep their
        /// original order.
        /// </summary>
        private PropertyMap[] filter(PropertyMap[] properties)
        {
            var filtered = new List<PropertyMap>();
            foreach (var item in properties)
            {
                if (IsIgnored(item.Source))
                    continue;
                var exist = false;
                exist = Contains(properties, item.Source);
                if (!exist) exist = Contains(properties, item.Target);
                if (!exist)
                    continue;
                filtered.Add(item);
            }
            return filtered.ToArray();
        }

        private bool Contains(PropertyMap[] properties, string p)
        {
            foreach (var item in properties)
                if (item.Source == p)
                    return true;
            return false;
        }

        /// <summary>
        /// Excludes are consulted only after a name has been added to them, and Includes likewise.
        /// Once Includes is active, any name not in it is ignored: after Includes.Add("Name"), a
        /// map with source Id is dropped and Name is kept. Exclusion is checked first, so a name in
        /// both lists is ignored.
        /// </summary>
        protected bool IsIgnored(string name)
        {
            if (!this.Policy.BypassExcludes)
            {
                if (this.Policy.Excludes.Contains(name))
                    return true;
            }
            if (!this.Policy.BypassIncludes)
            {
                if (!this.Policy.Includes.Contains(name))
                    return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Overridable step for Copy&lt;Target&gt;(source, entityType). By default it is the
        /// untyped Copy with runtime types.
        /// </summary>
        public virtual object CopyWithType(object source, object target)
        {
            return Copy(source, target);
        }

        /// <summary>
        /// Target is not used. The new object is of entityType, needs a parameterless constructor,
        /// and gets Identity.Instance.Key in any Key property before the copy.
        /// </summary>
        public virtual object Copy<Target>(object source, System.Type entityType)
        {
            var targetObject = Activator.CreateInstance(entityType);
            if (targetObject.GetType().GetProperty("Key") != null)
                targetObject.GetType().GetProperty("Key").SetValue(targetObject, Identity.Instance.Key, null);
            return CopyWithType(source, targetObject);
        }

        #region Generics
        /// <summary>
        /// Copies the source object to the target object.
        /// </summary>
        /// <typeparam name="Target">The target type.</typeparam>
        /// <param name="source">An object to copy as the source.</param>
        /// <param name="target">An object to copy as the target.</param>
        /// <returns>The copied target.</returns>
        public virtual Target Copy<Target>(object source, object target)
        {
            return (Target)Copy(source, target);
        }

        /// <summary>
        /// Copies the source object to a new target object and returns the new object.
        /// </summary>
        /// <typeparam name="Target">The target type.</typeparam>
        /// <param name="source">An object to copy to a new target object.</param>
        /// <returns>A new target object.</returns>
        /// <remarks>
        /// The Target generic type must has default ctor.
        /// </remarks>
        public virtual Target Copy<Target>(object source)
        {
            // Creates the target with Target's parameterless constructor; no Key is assigned on
            // this path.
            var targetObject = Activator.CreateInstance<Target>();
            return Copy<Target>(source, targetObject);
        }        
        #endregion



        /// <summary>
        /// Copies source[i] into target[i] pair by pair and returns the results as a new array.
        /// Both types are taken from the first elements and reused for every pair, so each array is
        /// expected to hold one type. Empty arrays return target itself.
        /// </summary>
        public virtual object[] CopyArray(object[] source, object[] target, int a)
        {
            if (source == null || target == null)
                throw new ProjectionException("Neither of source nor target can not be null.");
            if (source.Length != target.Length)
                throw new ProjectionException("Source and target length must be equal.");
            List<object> list = new List<object>();
            if (source.Length == 0) return target;
            Type sourceType = source[0].GetType();
            Type targetType = target[0].GetType();
            for (int i = 0; i < target.Length; i++)
            {
                list.Add(Copy(source[i], target[i], sourceType, targetType));
            }
            return list.ToArray();
        }

        #region Copy arrays (generic)
        /// <summary>
        /// Copies the source array to the new target array.
        /// </summary>
        /// <typeparam name="Target">The target array type.</typeparam>
        /// <param name="source">An array to copy as the source.</param>
        /// <param name="target">An array to copy as the target.</param>
        /// <returns>The copied target array.</returns>
        public virtual Target[] CopyArray<Target>(object[] source, Target[] target)
        {
            if (source == null || target == null)
                throw new ProjectionException("Neither of source nor target can not be null.");
            if (source.Length != target.Length)
                throw new ProjectionException("Source and target length must be equal.");
            // The caller's array is returned rather than the result array. CopyCore fills and
            // returns each element object itself, so reference-type elements carry the copied
            // values.
            var targets = Array.ConvertAll<Target, object>(target, obj => (object)obj);
            var result = CopyArray(source, targets, 1);
            return target;
        }

        /// <summary>
        /// Copies the source array to a new target array and returns the new array.
        /// </summary>
        /// <typeparam name="Target">The target array type obtained from the new target array.</typeparam>
        /// <param name="source">An array to copy to a new target array.</param>
        /// <returns>A new target array.</returns>        
        public virtual Target[] CopyArray<Target>(object[] source)
        {
            // Creates one new Target per source, each from its parameterless constructor, and then
            // runs the pairwise copy.
            if (source == null)
                throw new ProjectionException("Source can not be null or empty.");
            var newTarget = new List<Target>(source.Length);
            foreach (var item in source)
                newTarget.Add(System.Activator.CreateInstance<Target>());
            return CopyArray<Target>(source, newTarget.ToArray());
        }
        public virtual Target[] CopyArray<Target>(object[] source, object[] target)
        {
            if (source == null)
                throw new ProjectionException("Source can not be null or empty.");
            // Every target element must be castable to Target; otherwise Cast throws
            // InvalidCastException while the array is built.
            return this.CopyArray<Target>(source, target.Cast<Target>().ToArray());
        }

        /// <summary>
        /// Runs the untyped overload and casts each result to TargetBaseType; a result not of that
        /// type throws InvalidCastException.
        /// </summary>
        public virtual TargetBaseType[] CopyAbstracts<TargetBaseType>(Type[] mapperTypes, object[] sources, object[] targets)
        {
            var result = CopyAbstracts(mapperTypes, sources, targets);
            return Array.ConvertAll<object, TargetBaseType>(result, obj => (TargetBaseType)obj);
        }

        public virtual TargetBaseType[] CopyAbstracts<TargetBaseType>(System.Type[] mapperTypes, object[] sources)
        {
            var result = CopyAbstracts(mapperTypes, sources);
            return Array.ConvertAll<object, TargetBaseType>(result, obj => (TargetBaseType)obj);
        }
        #endregion

        #region Inner Classes

        /// <summary>
        /// معرفی دو نوع شی ورودی و وشروجی 
        /// </summary>
        protected class TypeMap
        {
            /// <summary>
            /// Map is the ClassMap named by the attribute, and Type is the type that carries the
            /// attribute. The DTO direction creates a Map from a Type instance, and the entity
            /// direction does the reverse.
            /// </summary>
            public Type Map { get; set; }
            public Type Type { get; set; }
        }
        #endregion
    }
}
