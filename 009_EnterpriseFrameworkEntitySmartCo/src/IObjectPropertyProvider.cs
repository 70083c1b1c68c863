/*
 * Defines a store of named, schema-described properties tied to a master row, with reads, writes,
 * per-property state changes, a list of changes, and accepting or rejecting those changes.
 */
using System;
using System.Collections.Generic;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public interface IObjectPropertyProvider
    {
        Property GetProperty(string propName);
        BindableDTO MasterRow { get; set; }
        /// <summary>
        /// GetChanges returns PropertyEntityValue rows, the same type RegisteExtenderObjectModel
        /// takes, so changes are reported in the per-property value record form.
        /// </summary>
        IList<PropertyEntityValue> GetChanges();
        IList<Property> GetAllProperties();
        void WriteValue(Property property, object value);
        void WriteValue(string propertyName, object value);
        void WriteValue(Property property, object value, bool changeState);
        void WriteValue(string propertyName, object value, bool changeState);
        void WriteState(string propertyName, Object value, EntityState entityState, bool fireChangeState);
        object ReadValue(Property property);
        object ReadValue(string property);
        void RegisteExtenderObjectModel(PropertyEntityValue model, string propertyName);        

        void RejectChange();

        void AcceptChange();
    }
}
