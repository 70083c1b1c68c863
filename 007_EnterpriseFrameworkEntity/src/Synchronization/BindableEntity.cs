using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.Synchronization
{
    /// <summary>
    /// A row of a DataSource: a TrackableEntity whose Extender adds properties (relations, pivot
    /// columns) held by an IObjectPropertyProvider. Those are tracked by the same tracker as the
    /// entity's own properties, and data binding sees all of them.
    /// </summary>
    [Serializable]
    public class BindableEntity : TrackableEntity, IEditableObject, ICustomTypeDescriptor
    {
        private BindableEntityExtender _extender = new BindableEntityExtender();
        private bool _inEdit = false;

        public BindableEntity(object entity)
            : base(entity)
        {
            _extender.ExtenderAdded += extender_ExtenderAdded;
        }

        /// <summary>
        /// Wraps each data object in its own BindableEntity.
        /// </summary>
        public static new IList<BindableEntity> CreateList(object[] entities)
        {
            List<BindableEntity> list = new List<BindableEntity>();
            foreach (object item in entities)
                list.Add(new BindableEntity(item));
            return list;
        }

        public IObjectPropertyExtender Extender
        {
            get { return _extender; }
        }

        public object UnderlayEntity
        {
            get { return _entity; }
        }

        /// <summary>
        /// The value of the underlying entity's "Key" property.
        /// </summary>
        public object RealObjectId
        {
            get { return _entity.GetType().GetProperty("Key").GetValue(_entity, null); }
        }

        /// <summary>
        /// Each provider registered through the extender is tracked like the entity itself; a name
        /// already present keeps its first property.
        /// </summary>
        private void extender_ExtenderAdded(object sender, EventArgs e)
        {
            IObjectPropertyProvider provider = _extender.ExtenderProvider;
            _tracker.Track(provider, provider.GetType());
            foreach (Property p in provider.Properties.Values)
                CreateTrackableProperty(provider, provider.ReadValue(p), p);
        }

        /// <summary>
        /// Names that are not properties of the row are ignored.
        /// </summary>
        public void SetPropertyValue(string propertyName, object value)
        {
            TrackableProperty p = GetProperty(propertyName);
            if (p != null)
                p.Value = value;
        }

        public DataSource GetRelation(string relationName)
        {
            return GetPropertyValue(relationName) as DataSource;
        }

        /// <summary>
        /// The current values become the original ones and the row is Original again.
        /// </summary>
        public void AcceptChange()
        {
            RowState = EntityState.Original;
            AcceptChanges();
        }

        /// <summary>
        /// The values go back to the original ones and the row is Original again.
        /// </summary>
        public void RejectChange()
        {
            RejectChanges();
            RowState = EntityState.Original;
        }

        #region IEditableObject
        public bool IsChanged { get { return _inEdit; } }

        void IEditableObject.BeginEdit()
        {
            _inEdit = true;
        }

        void IEditableObject.EndEdit()
        {
            _inEdit = false;
        }

        void IEditableObject.CancelEdit()
        {
            _inEdit = false;
        }
        #endregion

        #region ICustomTypeDescriptor
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }

        /// <summary>
        /// One descriptor per tracked property, the extender's included.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return new PropertyDescriptorCollection(
                Properties.Values.Cast<TrackableProperty>().Select(p => (PropertyDescriptor)new EntityPropertyDescriptor(p)).ToArray());
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion
    }
}
