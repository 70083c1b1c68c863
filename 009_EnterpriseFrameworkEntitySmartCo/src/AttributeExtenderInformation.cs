/*
 * Holds the attribute schemas, one PropertyCollection per type name, and a flat list of stored
 * attribute values loaded for those entities. GetSchemaExtender resolves a schema through the
 * GetSchemaExtenderEvent handler when one is attached, and falls back to the registered dictionary
 * otherwise. GetExtenderExtender filters the loaded values by the entity they refer to, so rows
 * can be filled from memory.
 */
#region Using Directives

using System;
using System.Linq;
using System.Collections.Generic;
using EnterpriseFramework.Entity.Common.Base;

#endregion

namespace EnterpriseFramework.Entity.SmartCommon
{

    #region AttributeExtenderInformation


    #region AttributeExtenderInformation

    public class AttributeExtenderInformation
    {
        /// <summary>
        /// Given a type name and the current row, a handler returns the schema to use for that row.
        /// </summary>
        public delegate PropertyCollection SchemaExtenderHandler(string typeName, BindableDTO currentRow);

        public event SchemaExtenderHandler GetSchemaExtenderEvent;

        private Dictionary<long, PropertyCollection> cacheData = new Dictionary<long, PropertyCollection>();

        public AttributeExtenderInformation()
        {
            this.ExtendedProprties = new Dictionary<String, PropertyCollection>();
            this.ExtenderData = new List<PropertyEntityValue>();
        }

        public Dictionary<String, PropertyCollection> ExtendedProprties
        {
            get;
            private set;
        }
        internal IList<PropertyEntityValue> ExtenderData { get; set; }

        public IList<PropertyEntityValue>  GetExtenderExtender(long condition)
        {
            // Returns an empty list when no loaded value refers to the given entity.
            var result = ExtenderData.Where(t => t.PropertyValue_EntityRefId == condition).ToList();
            return result;
        }

        /// <summary>
        /// To avoid database hit
        /// </summary>
        public bool HasExtenderData
        {
            get
            {
                // True only when values have been loaded, so callers can use GetExtenderExtender
                // instead of querying again.
                return ExtenderData != null && ExtenderData.Count > 0;
                     
            }
        }

        public void AddExtenderInformation(String schemaName, PropertyCollection extendedProprties)
        {
            // A schema name that is already registered throws ArgumentException.
            this.ExtendedProprties.Add(schemaName, extendedProprties);
        }

        public void AddExtenderData(IList<PropertyEntityValue> extenderData)
        {
            // Replaces the earlier list rather than adding to it.
            this.ExtenderData = extenderData;
        }

        public PropertyCollection GetSchemaExtender(BindableDTO currentRow, String typeName)
        {
            // An attached handler takes precedence, and its result is returned even when null.
            if (this.GetSchemaExtenderEvent != null)
            {
                PropertyCollection returnValue = GetSchemaExtenderEvent(typeName, currentRow);
                return returnValue;
            }
            else
                return this.ExtendedProprties.Where(t => t.Key == typeName).Select(e => e.Value).FirstOrDefault();
        }

        public bool HasExtender(Type entityType)
        {
            // True once any schema has been registered.
            return this.ExtendedProprties.Any();
        }
    }
    #endregion
    #endregion

}
