/*
 * Holds one stored property value as a bindable row, with identifiers for the value, its schema,
 * its row and its owning entity, plus an open-ended set of extra named fields kept in a private
 * dictionary. The parent key maps onto PropertyValue_EntityRefId and the key onto
 * PropertyValue_EntityId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public class PropertyEntityValue:BindableDTO
    {
        private Dictionary<string,object> otherFields = new Dictionary<string, object>();
        public PropertyEntityValue(object underlayEntity):base(underlayEntity){}
        public override string ParentKeyName
        {
            get { return "PropertyValue_EntityRefId"; }
        }
        public override long ParentKey
        {
            set { PropertyValue_EntityRefId = value; }

            get { return PropertyValue_EntityRefId; }
        }
        public long PropertyValue_EntityRefId { get; set; }

        public long PropertyValue_RowId { get; set; }
        public long PropertyValue_EntityId { get; set; }
        public long PropertyValue_Id { get; set; }
        public long PropertySchema_Id { get; set; }
        public object PropertyValue_Value { get; set; }
        public string PropertyValue_Name { get; set; }
        /// <summary>
        /// Reading a missing field throws KeyNotFoundException, while writing a missing field adds
        /// it; use ContainsField to check before reading.
        /// </summary>
        public object this[string FieldName]
        {
            get
            {
                return otherFields[FieldName];
            }
            set
            {
                otherFields[FieldName] = value;
            }
        }
        /// <summary>
        /// Throws ArgumentException if the field already exists, whereas the indexer setter
        /// overwrites it.
        /// </summary>
        public void AddNewField(string fieldName, object value)
        {
            otherFields.Add(fieldName, value);
        }
        public bool ContainsField(string fieldName)
        {
            return otherFields.ContainsKey(fieldName);
        }
        /// <summary>
        /// Removing a field that is not present does nothing.
        /// </summary>
        public void RemoveField(string fieldName)
        {
            if (otherFields.ContainsKey(fieldName))
                otherFields.Remove(fieldName);
        }
        public void ClearFields()
        {
            otherFields.Clear();
        }
        /// <summary>
        /// Returns a new list of the current names, so later field changes leave it unaltered; its
        /// order follows the dictionary's enumeration.
        /// </summary>
        public List<String> GetFields()
        {
            return otherFields.Select(f => f.Key).ToList();
        }

        public override long Key
        {
            get
            {
                return PropertyValue_EntityId;
            }
            set
            {
                PropertyValue_EntityId = value;
            }
        }

        public override object Clone()
        {
            throw new NotImplementedException();
        }
    }
}
