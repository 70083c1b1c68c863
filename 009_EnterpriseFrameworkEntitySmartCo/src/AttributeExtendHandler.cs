/*
 * Holds extra attributes for a row, each with its value and a tracked change state, separate from
 * the row's own columns. RegisterAttribute records the attribute's metadata in two collections and
 * its value in a dictionary. BindableDTOExtender.Register must run before values are written: it
 * sets MasterRow and BindableRow and gives attributes without a model a default one. Each write
 * goes through seState, which moves the model between Faked, New, Fetched, Changed and Deleted and
 * then tells the row's extender. GetChanges gathers the models that must be saved, including those
 * from nested row collections, and AcceptChange and RejectChange reset the states afterwards.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Entity.Common.Base;

#endregion

namespace EnterpriseFramework.Entity.SmartCommon
{
    public class AttributeExtendHandler : IObjectPropertyProvider
    {
        private BindableDTO masterRow;
        internal BindableDTO BindableRow { get; set; }
        public BindableDTO MasterRow
        { get { return masterRow; } set { masterRow = value; } }
        public String KeyName { get; set; }

        /// <summary>
        /// Looks up the attribute named by KeyName in registration order and returns its stored
        /// value.
        /// </summary>
        public Object Key
        {
            get
            {

                return ReadValue(AllProperty.Where(itm => itm.Name == KeyName).FirstOrDefault());
            }
        }

        /// <summary>
        /// Holds the same Property objects as listExtendedProp, keyed by name, for lookups by name.
        /// </summary>
        private Hashtable _properties = new Hashtable();
        /// <summary>
        /// Holds the current value of each attribute, keyed by name; writes replace the entry.
        /// </summary>
        private IDictionary<String, Object> _dic = new Dictionary<String, Object>();
        /// <summary>
        /// Keeps attributes in the order they were registered, which Key relies on.
        /// </summary>
        private List<Property> listExtendedProp = new List<Property>();

        public Hashtable Properties
        {
            get { return _properties; }
        }

        public List<Property> AllProperty
        {
            get { return listExtendedProp; }
        }


        public Property GetProperty(String propertyName)
        {
            return Properties[propertyName] as Property;
        }

        public IList<Property> GetAllProperties()
        {
            // Comes from the Hashtable, so the order is not the registration order.
            return Properties.Values.AsParallel().Cast<Property>().ToList<Property>();
        }

        /// <summary>
        /// Register name and type for property which will be used later
        /// </summary>
        /// <param name="attrName"></param>
        /// <param name="attrType"></param>
        /// <param name="attrValue"></param>
        public void RegisterAttribute(String attrName, Type attrType, Object attrValue)
        {
            // A duplicate name throws ArgumentException from Hashtable.Add, and so does a second
            // Dictionary.Add.
            Property tmpProperty = Property.CreateProperty(attrName, true, true, attrType);
            this.listExtendedProp.Add(tmpProperty);
            _properties.Add(attrName, tmpProperty);
            _dic.Add(attrName, attrValue);
        }
        /// <summary>
        /// This will register in the memory mode
        /// This is use for instance this entity is base on multiple different table. 
        /// And the property and entity is join by the attribute extender mechanism
        /// </summary>
        /// <param name="model"></param>
        /// <param name="propertyName"></param>
        public void RegisteExtenderObjectModel(PropertyEntityValue model, String propertyName)
        {
            // An unregistered name leaves tmp null and makes the call do nothing.
            Property tmp = Properties[propertyName] as Property;
            if (tmp != null) tmp.ExtenderObjectModel = model;
        }
        /// <summary>
        /// This method is used for inquiry scenario
        /// This is use for instance this entity is base on multiple different table. 
        /// And the property and entity is join by the attribute extender mechanism
        /// </summary>
        /// <param name="tRow1"></param>
        /// <param name="propertyName"></param>
        internal void RegisteDefaultExtenderObjectModel(BindableDTO tRow1, String propertyName)
        {
            Property tmp = Properties[propertyName] as Property;
            // The Faked model stands for a value that has no stored record yet; seState turns it
            // into New once a non-null value is written.
            var tmpExtenderValue = new PropertyEntityValue(tRow1);
            tmpExtenderValue.RowState = EntityState.Faked;
            tmpExtenderValue.PropertyValue_EntityId = tRow1.Key;
            tmpExtenderValue.PropertyValue_Name = propertyName;
            // Seeds the model with the value already held in _dic; the name must have been
            // registered first.
            tmpExtenderValue.PropertyValue_Value = ReadValue(tmp);
            tmp.ExtenderObjectModel = tmpExtenderValue;
        }

        public void WriteValue(Property property, Object value)
        {
            WriteValue(property, value, true);
        }
        public void WriteValue(string propertyName, Object value)
        {
            var property = GetProperty(propertyName);
            WriteValue(property, value, true);
        }
        public void WriteValue(Property property, Object value, bool changeState)
        {
            // The value is stored even when changeState is false, so the model's value can lag
            // behind _dic.
            _dic[property.Name] = value;

            if (changeState)
                seState(property, value);
        }

        public void WriteState(String propertyName, Object value, EntityState entityState, bool fireChangeState)
        {
            Property tmpProperty = Properties[propertyName] as Property;
            // The model's state and value are set first, so that seState, when fired, compares
            // against this value and moves on from this state.
            tmpProperty.ExtenderObjectModel.RowState = entityState;
            tmpProperty.ExtenderObjectModel.PropertyValue_Value = value;
            WriteValue(tmpProperty, value, fireChangeState);
        }
        public void WriteValue(String propertyName, Object value, bool changeState)
        {
            Property tmpProperty = Properties[propertyName] as Property;
            WriteValue(tmpProperty, value, changeState);
        }

        public Object ReadValue(Property property)
        {
            // A name that was never registered throws KeyNotFoundException, unlike the string
            // overload below, which returns null.
            return _dic[property.Name];
        }

        public Object ReadValue(String property)
        {
            if (_dic.ContainsKey(property))
                return _dic[property];
            else
                return null;
        }

        public IList<PropertyEntityValue> GetChanges()
        {
            IList<PropertyEntityValue> tmpResult = new List<PropertyEntityValue>();

            foreach (Property itm in Properties.Values)
            {
                Object objTmp = ReadValue(itm);
                // A collection value is not tracked itself; the changes of each row in it are
                // collected through that row's own provider.
                if (objTmp is SmartDataSource)
                {
                    SmartDataSource tmpData = objTmp as SmartDataSource;
                    foreach (BindableDTO bindableDTO in tmpData)
                    {
                        // Rows in the collection that have no extender attached contribute
                        // nothing.
                        if (((ExtenderDTO)(object)bindableDTO).Extender == null)
                            continue;

                        IList<PropertyEntityValue> tmpData1 = ((ExtenderDTO)(object)bindableDTO).Extender.ExtenderProvider.GetChanges();
                        foreach (PropertyEntityValue row in tmpData1)
                        {
                            tmpResult.Add(row);
                        }
                    }
                }
                else
                {
                    // Only Changed, New and Deleted models are returned; Fetched and Faked ones
                    // need no save.
                    if (itm.ExtenderObjectModel != null &&
                        (
                        itm.ExtenderObjectModel.RowState == EntityState.Changed
                        || itm.ExtenderObjectModel.RowState == EntityState.New
                        || itm.ExtenderObjectModel.RowState == EntityState.Deleted
                        )
                        )
                        tmpResult.Add(itm.ExtenderObjectModel);
                }



            }
            return tmpResult;
        }

        public void AcceptChange()
        {
            foreach (Property row in GetAllProperties())
            {
                if (row.ExtenderObjectModel == null)
                    continue;

                EntityState newState = row.ExtenderObjectModel.RowState;
                // Deleted models stay Deleted, so they are still reported by GetChanges after an
                // accept.
                if (newState == EntityState.New || newState == EntityState.Changed)
                    row.ExtenderObjectModel.RowState = EntityState.Fetched;
            }
        }

        public void RejectChange()
        {
            foreach (Property row in GetAllProperties())
            {
                if (row.ExtenderObjectModel == null)
                    continue;

                EntityState newState = row.ExtenderObjectModel.RowState;
                // New models stay New; only the state is reset and the stored value is not
                // restored.
                if (newState == EntityState.Deleted || newState == EntityState.Changed)
                    row.ExtenderObjectModel.RowState = EntityState.Fetched;
            }
        }

        private void seState(Property property, Object value)
        {
            PropertyEntityValue tmpModel = property.ExtenderObjectModel;
            Property tmpProperty = _properties[property.Name] as Property;
            // Null or whitespace removes the value unless nothing was ever stored (Faked). For
            // example, writing "" to a Fetched model gives Deleted.
            if (tmpModel.RowState != EntityState.Faked && (value == null || String.IsNullOrWhiteSpace(value.ToString())))
            {
                tmpModel.RowState = EntityState.Deleted;
            }
            else
                if (tmpModel.RowState == EntityState.Fetched)
                {
                    // Values typed as Object are compared by reference here, so an equal but
                    // different boxed value still counts as changed. For example, Fetched "a"
                    // written with "b" becomes Changed.
                    if (tmpProperty.ExtenderObjectModel.PropertyValue_Value != value)
                        tmpModel.RowState = EntityState.Changed;
                }
                else
                    if ((tmpModel.RowState == EntityState.Faked && value != null) || (tmpModel.RowState == EntityState.New) || (tmpModel.RowState == EntityState.Deleted && value != null))
                    {
                        // Faked or Deleted models that receive a value become New, and New stays
                        // New. A Changed model keeps its state, and a Faked model written with
                        // null stays Faked.
                        tmpModel.RowState = EntityState.New;
                    }
            tmpModel.PropertyValue_Value = value;
            // Needs MasterRow, which BindableDTOExtender.Register sets.
            tmpModel.ParentKey = MasterRow.Key;

            //Synch up to _properties
            tmpProperty.ExtenderObjectModel.PropertyValue_Value = value;
            tmpProperty.ExtenderObjectModel.RowState = tmpModel.RowState;
            // Needs BindableRow with an extender; the new state reaches whatever handler is
            // assigned to that extender's extender_ExtenderAdded.
            BindableRow.Extender.OnStateChanged(tmpModel.RowState, MasterRow);
        }
    }



}
