/*
 * Builds and caches, per runtime type, the source/target property name pairs that CopyCore walks.
 * Both directions read the properties carrying PropertyMapAttribute on the object given. The DTO
 * map uses the property name as the source and the attribute's Property as the target, and the OTD
 * map the reverse. A missing Property means the same name on both sides. Cache entries are added
 * once and never removed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace EnterpriseFramework.Entity.Projection
{
    public class PropertyMapHelper
    {
        private static ConcurrentDictionary<object, PropertyMap[]> mapInfoDTO = new ConcurrentDictionary<object, PropertyMap[]>();
        private static ConcurrentDictionary<object, PropertyMap[]> mapInfoOTD = new ConcurrentDictionary<object, PropertyMap[]>();

        internal static PropertyMap[] CreateMapDTO(object source)
        {
            var type = source.GetType();

            // Two threads can both miss the cache and build a map. TryAdd keeps the first one
            // stored, and the lookup below returns that stored map.
            if (!mapInfoDTO.ContainsKey(type))
            {
                setMapDTO(source, type);
            }
            return mapInfoDTO[type];
        }

        private static void setMapDTO(object source, Type type)
        {
            var targetProperties = new PropertyFinder().ListFoundProperty(typeof(PropertyMapAttribute), source, type);
            var maps = new List<PropertyMap>();
            foreach (var p in targetProperties)
            {
                var map = new PropertyMap();
                map.Source = p.PropertyInfo.Name;
                var target = (p.Attribute as ProjectionMapAttribute).Property;
                // Example: a DTO property CustomerName marked ProjectionMapAttribute("Name") maps
                // CustomerName->Name; without a name it maps CustomerName->CustomerName.
                map.Target = target == null ? p.PropertyInfo.Name : target;
                maps.Add(map);
            }
            mapInfoDTO.TryAdd(type, maps.ToArray());
        }

        internal static PropertyMap[] CreateMapOTD(object source)
        {
            var type = source.GetType();
            if (!mapInfoOTD.ContainsKey(type))
            {
                setMapOTD(source, type);
            }
            return mapInfoOTD[type];
        }

        private static void setMapOTD(object source, Type type)
        {
            var targetProperties = new PropertyFinder().ListFoundProperty(typeof(PropertyMapAttribute), source, type);
            var maps = new List<PropertyMap>();
            foreach (var p in targetProperties)
            {
                var map = new PropertyMap();
                map.Target = p.PropertyInfo.Name;
                var target = (p.Attribute as ProjectionMapAttribute).Property;
                map.Source = target == null ? p.PropertyInfo.Name : target;
                maps.Add(map);
            }
            mapInfoOTD.TryAdd(type, maps.ToArray());
        }


        /// <summary>
        /// Builds the DTO map for each given object's runtime type. A type that is already cached
        /// keeps its existing map, because TryAdd does not replace entries.
        /// </summary>
        public static void ExtractDTOType(object[] datoTypes)
        {
            foreach (var type in datoTypes)
            {
                setMapDTO(type, type.GetType());
            }
        }
    }


    public class PropertyMap
    {
        public PropertyInfo PropertyInfo { get; set; }
        public string Source { get; set; }
        public string Target { get; set; }
        /// <summary>
        /// Returns the matching name when name equals Source or Target, checking Source first;
        /// otherwise returns null.
        /// </summary>
        public string SameAs(string name)
        {
            if (Source == name)
                return Source;
            else if (Target == name)
                return Target;
            else return null;
        }

        public override string ToString()
        {
            return string.Format("{0}->{1}", Source, Target);
        }
    }
}
