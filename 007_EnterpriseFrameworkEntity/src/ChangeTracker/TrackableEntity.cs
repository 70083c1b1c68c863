using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using EnterpriseFramework.Entity.Synchronization;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    internal class EntityPropertyDescriptor : PropertyDescriptor
    {
        private string _name;
        private Type _type;
        internal EntityPropertyDescriptor(TrackableProperty property)
            : base(property.Name, null)
        {
            _type = property.Type;
            _name = property.Name;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(TrackableEntity); }
        }

        public override object GetValue(object component)
        {
            TrackableEntity entity = component as TrackableEntity;
            return entity.GetPropertyValue(_name);
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            get { return _type; }
        }

        public override void ResetValue(object component)
        {
            // do nothing
        }

        public override void SetValue(object component, object value)
        {
            // DBNull from a binding is turned into null before any comparison or write.
            if (value == DBNull.Value) value = null;
            TrackableEntity entity = component as TrackableEntity;
            if(entity.GetProperty(_name)==null) return ;
            Object currentValue =  entity.GetPropertyValue(_name);

            //if currentvalue == newvalue , return
            if (currentValue == value || (currentValue != null && currentValue.ToString() == "0" && value == DBNull.Value))
                return;

            (component as BindableEntity).SetPropertyValue(_name, value);

            if (component is BindableEntity)
            {
                BindableEntity be = component as BindableEntity;

                //Primary keys has not StateExtend_
                if (be.Extender != null && be.Extender.ExtenderProvider != null && !_name.Contains("StateExtend_"))
                {
                    // The state property's name is built from the last character of the bound
                    // name; for example "Price1" maps to "StateExtend_1".
                    string stateName = "StateExtend_" + _name.Substring(_name.Length-1,1);

                    Property stateProp = be.Extender.ExtenderProvider.Properties[stateName] as Property;
                    Property p2 = be.Extender.ExtenderProvider.Properties[_name] as Property;
                    if (value == DBNull.Value)
                        value = null;

                    if (stateProp != null)
                    {
                        Object extenderState = be.Extender.ExtenderProvider.ReadValue(stateProp);

                        // Clearing a value marks the row Deleted; an empty or zero previous value,
                        // or a state of 0, marks it Inserted; otherwise it is marked Updated unless
                        // the state is already 1. DataSource reads these codes as 1, 2 and 3.
                        if (value == null)
                            be.Extender.ExtenderProvider.WriteValue(stateProp, (Int32)EntityState.Deleted);
                        else if (!(currentValue != null && !currentValue.Equals(0)) || (extenderState.Equals(0)))
                            be.Extender.ExtenderProvider.WriteValue(stateProp, (Int32)EntityState.Inserted);
                        else if (extenderState.ToString() != "1")
                            be.Extender.ExtenderProvider.WriteValue(stateProp, (Int32)EntityState.Updated);
                        be.Extender.ExtenderProvider.WriteValue(p2, value);
                        string drop = _name + "_RealObject";
                        Property dp = be.Extender.ExtenderProvider.Properties[drop] as Property;
                        Object bentbentity = be.Extender.ExtenderProvider.ReadValue(dp);
                        
                        ((BindableEntity)bentbentity).Underlay.Entity.GetType().GetProperty(_name.Substring(0,_name.Length-1)).SetValue(((BindableEntity)bentbentity).Underlay.Entity,value,null);
					}
                }
            }
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }

    [Serializable]
    public class TrackableEntity : INotifyPropertyChanged,IUnderlayingEntity, IDataErrorInfo
    {
        protected EntityChangeTracker _tracker;
        private Hashtable _properties;

        private EnterpriseFramework.Entity.Common.Base.EntityState rowState;

        /// <summary>
        /// Create a track-able entity list based-on a list of original data objects
        /// </summary>
        /// <param name="entities">Original data objects</param>
        /// <returns>A track-able entity list</returns>
        public static IList<TrackableEntity> CreateList(Object[] entities)
        {
            List<TrackableEntity> tes = new List<TrackableEntity>();
            foreach (object item in entities)
            {
                // Each item gets its own tracker, so histories are never shared between entities
                // in the list.
                tes.Add(new TrackableEntity(item));
            }
            return tes;
        }
        /// <summary>
        /// Occurs when a property is changing.
        /// </summary>
        public event EventHandler<PropertyChangingCancelEventArgs> PropertyChanging;

        /// <summary>
        /// When set, the PropertyChanged event is not raised
        /// </summary>
        public bool IgnorePropertyChange = false;

        protected TrackableEntity()
        {
        }
        /// <summary>
        /// Create a TrackableEntity instance
        /// </summary>
        /// <param name="mainEntity">The data object that will be tracked</param>
        public TrackableEntity(Object mainEntity)
        {
            if (mainEntity == null)
                throw new ArgumentNullException("entity");
            _entityType = mainEntity.GetType();
            _entity = mainEntity;
            _tracker = new EntityChangeTracker();
            _tracker.Track(mainEntity,_entityType);
            _properties = new Hashtable();
            RegisterEntityProperties(mainEntity);
        }

        /// <summary>
        /// Get or set the RowState of the data object that is being tracked
        /// </summary>
        public EntityState RowState
        {
            get
            {
                return rowState;
            }
            set
            {
                // The underlying entity must expose a writable "State" property, and this entity
                // must contain a tracked "State" property; otherwise this setter throws.
                Underlay.Entity.GetType().GetProperty("State").SetValue(Underlay.Entity, value, new object[] { });
                // Setting Value raises ProcessValueChanged with "State", which is excluded from
                // the row state logic below and so does not recurse.
                GetProperty("State").Value = value;
                rowState = value;
            }
        }

        /// <summary>
        /// آیا این سطر دارای دیتاهای تغییر یافته است
        /// True : دارای تغییر
        /// False : بدون تغییر
        /// </summary>
        public bool HasChild
        {
            get
            {
                bool retVal = false;
                // True when any tracked child record in a listed child data source is not
                // Unchanged.
                foreach (string s in Childs)
                {
                    DataSource ds = this.GetPropertyValue(s) as DataSource;
                    if (ds != null && ds.Count > 0)
                    {
                        foreach (BindableEntity b in ds)
                        {
                            retVal |= (b.RowState != EntityState.Unchanged);
                        }
                    }
                }
                return retVal;
            }
        }
        private IList<string> Childs = new List<string>();

        /// <summary>
        /// The raw data object which is being tracked by the Tracker
        /// </summary>
        object IUnderlayingEntity.Entity
        {
            get { return _entity; }
        }
        Type _entityType;
        protected Object _entity;

        Type IUnderlayingEntity.EntityType
        {
            get
            {
                return _entityType;
            }
        }

        public IUnderlayingEntity Underlay
        {
            get { return this; }
        }

        /// <summary>
        /// Get all property names that are dirty
        /// </summary>
        /// <returns></returns>
        public virtual string[] GetDirtyProperties()
        {
            List<string> s = new List<string>();
            foreach (TrackableProperty ls in Properties.Values)
            {
                if (ls.State == PropertyValueState.Dirty)
                    s.Add(ls.Name);
            }
            return s.ToArray();
        }

        public virtual Object[] GetPropertiesValue(params string[] properties)
        {
            if (properties == null || properties.Length == 0)
                throw new ArgumentNullException("properties can not be null or empty");
            List<Object> objs = new List<object>();
            foreach (string s in properties)
            {
                objs.Add(GetPropertyValue(s));
            }
            return objs.ToArray();
        }

        /// <summary>
        /// Send an instruction to all properties to accept all the changes,so the states of those property are no longer dirty
        /// </summary>
        public virtual void AcceptChanges()
        {
            foreach (TrackableProperty tp in Properties.Values)
            {
                try{
                tp.AcceptChange();
                }
                catch { }
            }
        }
        /// <summary>
        /// Send an instruction to all properties to reject all the changes
        /// </summary>
        public virtual void RejectChanges()
        {
            foreach (TrackableProperty tp in Properties.Values)
            {
                try{
                tp.RejectChange();
                }
                catch { }
            }
        }
        private void RegisterEntityProperties(Object entity)
        {
            Property[] rps = _tracker.GetProperty(entity);
            foreach (Property p in rps)
            {
                Object currentValue = _tracker.GetPropertyProvider(entity).ReadValue(p);
                TrackableProperty entityProperty = CreateTrackableProperty(entity, currentValue, p);
            }
        }

        protected TrackableProperty CreateTrackableProperty(Object entity,
            Object currentValue, Property property)
        {

            // Returns null for a name that is already registered, so the first TrackableProperty
            // registered for a name is kept.
            if (_properties.ContainsKey(property.Name)) return null;
            TrackHandler handler = new TrackHandler(_tracker, entity);
            TrackableProperty ep =
                new TrackableProperty(currentValue, this, handler, property);
            if (_properties.ContainsKey(ep.Name))
                _properties[ep.Name] = ep;
            else
                _properties.Add(ep.Name, ep);
            if (typeof(DataSource).IsAssignableFrom(ep.Type)) Childs.Add(ep.Name);
            return ep;
        }
        /// <summary>
        /// Get the property value of this entity
        /// </summary>
        /// <param name="propertyName">The name of an entity property</param>
        /// <returns>The property value</returns>
        public virtual Object GetPropertyValue(string propertyName)
        {
            if (propertyName == "Error")
                return Error;
            TrackableProperty p = GetProperty(propertyName);
            if(p==null) return null;
            return p.Value;
        }
        public List<Property> GetProperties()
        {
            return this.Properties.Values.Cast<Property>().ToList();
        }
        /// <summary>
        /// Get the property of this entity
        /// </summary>
        /// <param name="propertyName">The name of an entity property</param>
        /// <returns>The property</returns>
        public virtual TrackableProperty GetProperty(string propertyName)
        {
            return Properties[propertyName] as TrackableProperty;
        }
        protected void UpdateProperyList(TrackableProperty p)
        {
            if (!_properties.ContainsKey(p.Name))
                _properties.Add(p.Name, p);
        }

        /// <summary>
        /// Occurs after a property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public Hashtable Properties
        {
            get
            {
                return _properties;
            }
            protected set { _properties = value; }
        }
        #region Property change event handlers
        internal  void ProcessValueChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            // IgnorePropertyChange only stops the event; the row state is still updated below.
            if (!IgnorePropertyChange && PropertyChanged != null)
                PropertyChanged(this, e);
            if (e.PropertyName != "State")
            {
                // At the default state a first real change marks the row Modified; a row that is
                // Unchanged becomes New.
                if (RowState == default(EntityState))
                {
                    if (((TrackableProperty)sender).HasOldValue)
                        RowState = EntityState.Modified;
                }
                else if (RowState == EntityState.Unchanged)
                    RowState = EntityState.New;
            }
        }

        internal void ProcessValueChanging(object sender,
            PropertyChangingEventArgs e)
        {
            if (PropertyChanging != null) PropertyChanging(this, e as PropertyChangingCancelEventArgs);
        }
        #endregion
        /// <summary>
        /// Grab all messages from the entity and group them in one string.
        /// </summary>
        public string Error
        {
            get
            {
                // The conversion yields null when the underlying entity does not implement
                // IDataErrorInfo.
                IDataErrorInfo e = Underlay.Entity as IDataErrorInfo;
                if (e != null)
                    return e.Error;
                return string.Empty;
            }
        }

        /// <summary>
        /// Get corresponding message without any reference to context or column.
        /// </summary>
        /// <param name="columnName">column name.</param>
        public string this[string columnName]
        {
            get
            {
                IDataErrorInfo e = Underlay.Entity as IDataErrorInfo;
                if (e != null)
                    return e[columnName];
                return string.Empty;
            }
        }
    }

    internal class TrackHandler : ITrackableContainer
    {
        private EntityChangeTracker _tracker;
        private Object _entity;
        /// <summary>
        /// Whether the entities are updating. 
        /// </summary>
        private bool _updating = false;
        internal TrackHandler(EntityChangeTracker tracker, Object entity)
        {
            _entity = entity;
            _tracker = tracker;
        }
        #region track listeners

        /// <summary>
        /// Skips index 0, the baseline entry, so only values recorded after tracking began are
        /// returned.
        /// </summary>
        public ValueChangeState[] ProcessListChangeHistory(object sender)
        {
            // modifying
            if (_updating)
                throw new Exception("Can not get the changes history at this state");
            try
            {
                _updating = true;
                TrackableProperty p = sender as TrackableProperty;
                List<ValueChangeState> vc = new List<ValueChangeState>();
                var hisys = _tracker.GetChangeHistory(_entity, p.Name);
                for (int i = 1; i < hisys.Length; i++)
                    vc.Add(hisys[i]);
                return vc.ToArray();
            }
            finally
            {
                _updating = false;
            }
        }
        public void ProcessValueChanging(object sender, PropertyChangingEventArgs e)
        {
            // do nothing
        }
        public void ProcessChangeRejected(object sender, EventArgs e)
        {
            // ignore the changes if a modifying is on processing
            if (_updating)
                return;
            try
            {
                _updating = true;
                TrackableProperty lp = sender as TrackableProperty;
                // Properties whose name starts with "lnk" are never rejected or accepted at the
                // tracker level.
                if (!lp.Name.ToString().StartsWith("lnk"))
                {
                    _tracker.RejectChanges(_entity, lp.Name);
                    // The restored value is read back from the entity and pushed to the wrapper,
                    // which also notifies listeners.
                    lp.Value = Property.ReadPropertyInfo(_entity, lp.Name, true).GetValue(_entity, null);
                    updateProperty(lp);
                }
            }
            finally
            {
                _updating = false;
            }
        }
        public void ProcessChangeAccepted(object sender, EventArgs e)
        {
            // ignore the changes if a modifying is on processing
            if (_updating)
                return;
            try
            {
                _updating = true;
                TrackableProperty lp = sender as TrackableProperty;
                if (!lp.Name.ToString().StartsWith("lnk"))
                {
                    _tracker.AcceptChanges(_entity, lp.Name);
                    updateProperty(lp);
                }
            }
            finally
            {
                _updating = false;
            }
        }
        public void ProcessValueChanged(object sender, PropertyChangedEventArgs e)
        {
            // ignore the changes if a modifying is on processing
            if (_updating)
                return;
            try
            {
                _updating = true;
                TrackableProperty lp = sender as TrackableProperty;
                // Writes through the tracker, so history and the entity change together; the
                // wrapper's own value is set before this is called.
                _tracker.SetPropertyValue(_entity,lp.Name,lp.Value); 
                updateProperty(lp);
            }
            finally
            {
                _updating = false;
            }
        }
        private void updateProperty(TrackableProperty lp)
        {
            Object oldValue = null;
            if (_tracker.TryGetOldValue(_entity, lp.Name, out oldValue))
            {
                lp.HasOldValue = true;
                lp.OldValue = oldValue;
            }
            else
            {
                lp.HasOldValue = false;
                lp.OldValue = null;
            }
            lp.State = _tracker.GetPropertyState(_entity, lp.Name);
        }
        #endregion

    }
    /// <summary>
    /// Represents an entity property which is associated with a 
    /// TrackableEntity object.
    /// </summary>
    public class TrackableProperty : Property
    {
        private Object _currentValue;
        private Object _oldValue;
        private ITrackableContainer _container;
        private Property _property;
        private TrackableEntity _trackableEntity;
        internal TrackableProperty(Object currentValue, TrackableEntity trackableEntity,
            ITrackableContainer container, Property property)
        {
            _property = property;
            _trackableEntity = trackableEntity;
            _currentValue = currentValue;
            _container = container;
            State = PropertyValueState.Unchanged;
        }

        /// <summary>
        /// Get the value state of this property
        /// </summary>
        public PropertyValueState State { get; internal set; }

        /// <summary>
        /// Get or set the property value
        /// </summary>
        public Object Value
        {
            get
            {
                return _currentValue;
            }
            set
            {
                PropertyChangingCancelEventArgs args = new PropertyChangingCancelEventArgs(Name, _currentValue, value);
                args.ProposedValue = value;
                args.CurrentValue = _currentValue;
                _container.ProcessValueChanging(this, args);
                _trackableEntity.ProcessValueChanging(this, args);
                // A PropertyChanging handler can cancel the edit; the value then stays as it was
                // and no changed events are raised.
                if (args.Cancel) return;
                _currentValue = value;
                _container.ProcessValueChanged(this, new PropertyChangedEventArgs(Name));
                _trackableEntity.ProcessValueChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        /// <summary>
        /// Get a boolean value indicating whether this property has a old value (the value before changed)
        /// </summary>
        public bool HasOldValue
        {
            get;
            internal set;
        }

        /// <summary>
        /// Get the old value of this property
        /// </summary>
        public Object OldValue
        {
            get
            {
                return _oldValue;
            }
            internal set
            {
                _oldValue = value;
            }
        }

        /// <summary>
        /// Accept the change of this entity property and transfer the 
        /// state to Unchanged state.
        /// </summary>
        public void AcceptChange()
        {
            _container.ProcessChangeAccepted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reject the change of this entity property and retrieve the 
        /// original value before changed.
        /// </summary>
        public void RejectChange()
        {
            _container.ProcessChangeRejected(this, EventArgs.Empty);
        }
        /// <summary>
        /// Get all change history of this entity property
        /// </summary>
        /// <returns>All change history</returns>
        public ValueChangeState[] GetChangeHistory()
        {
            return _container.ProcessListChangeHistory(this);
        }
        public override string ToString()
        {
            return string.Format("{0}: {1}", Name, Value == null ? "(null)" : Value);
        }


        public override string Name
        {
            get
            {
                return _property.Name;
            }
        }

        public override bool CanRead
        {
            get
            {
                return _property.CanRead;

            }
        }

        public override bool CanWrite
        {
            get
            {
                return _property.CanWrite;
            }
        }

        public override Type Type
        {
            get
            {
                return _property.Type;
            }
        }
    }

    [Serializable]
    public class ValueChangeState
    {
        public string PropertyName { get; internal set; }
        public object HistoryValue { get; internal set; }
        public object CurrentValue { get; internal set; }
        public DateTime DateTime { get; internal set; }
        public override string ToString()
        {
            return string.Format("{0}: {1}", PropertyName, getValue(HistoryValue));
        }
        private Object getValue(Object obj)
        {
            return obj == null ? "(null)" : obj;
        }

    }
}
