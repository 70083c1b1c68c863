/*
 * Implements an abstract data-binding row that can wrap an underlying entity object, exposes its
 * properties to binding through ICustomTypeDescriptor, records per-property history for rollback,
 * gathers validation errors for IDataErrorInfo, and keeps named child SmartDataSource relations. A
 * setter that calls SetPropertyValue<T> passes through OnPropertyChanging, which captures history
 * and raises PropertyChanging (subscribers may cancel), and then through OnPropertyChanged.
 * RejectChange writes recorded values back through SetPropertyValueIgnorePropertyChange, which
 * raises IgnorePropertyChange so those writes record nothing and raise no events; AcceptChange
 * clears the history. Validate drives an ObjectAttributeValidator whose Validated callback fills
 * ValidateAttributeDictionary, and Error and the indexer merge those messages with externally
 * added errors. FilterCache and HistoryObject are small holders for the descriptor cache and
 * per-property history.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Validation;
using System.Reflection;
using System.Web.Script.Serialization;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common;

namespace EnterpriseFramework.Entity.SmartCommon
{
    #region BindableDTO

    /// <summary>
    /// Derived types supply Key, ParentKey, ParentKeyName and Clone; change tracking, validation,
    /// relations and the type description are kept here.
    /// </summary>
    [Serializable]
    public abstract class BindableDTO : ICustomTypeDescriptor, IEntityBase, IEditableObject, ICloneable, INotifyPropertyChanged,
        IDataErrorInfo
    {
        public abstract string ParentKeyName { get; }

        /// <summary>
        /// Child data sources keyed by relation name; both constructors create it empty, and
        /// AddRelation, CreateDetailDataSource and PopulateDetailDataSource fill it.
        /// </summary>
        private Dictionary<String, SmartDataSource> relations;
        private BindableDTO parentRow = null;
        private SmartDataSource dataSource;
        private BindableDTOExtender _extender;
        /// <summary>
        /// _propCache is the unfiltered entry GetProperties may return, and _filterCache holds the
        /// last collection GetProperties built.
        /// </summary>
        private PropertyDescriptorCollection _propCache;
        private FilterCache _filterCache;
        /// <summary>
        /// Backing field for RowState; the RowState setter also copies every state except Deleted
        /// into ActionState.
        /// </summary>
        private EntityState _rowState;

        public abstract long ParentKey { get; set; }

        public abstract long Key { get; set; }


        /// <summary>
        /// Reads and writes through, by reflection, to a property with the same name on
        /// UnderlayEntity when the entity has one; without an entity or such a property only the
        /// local backing field is used.
        /// </summary>
        public long sys_EntityTypeState_Id
        {
            get
            {
                if (UnderlayEntity != null)
                {
                    // Each get refreshes the backing field from the entity; the unboxing cast to
                    // long requires the entity property to hold a long.
                    var a = UnderlayEntity.GetType().GetProperty("sys_EntityTypeState_Id");
                    if (a != null)
                        _sys_EntityTypeState_Id = (long)a.GetValue(UnderlayEntity, null);
                }

                return _sys_EntityTypeState_Id;

            }
            set
            {
                // The backing field changes even without an entity, but PropertyChanged is raised
                // only after a successful write to the entity's property.
                _sys_EntityTypeState_Id = value;
                if (UnderlayEntity != null)
                {
                    var a = UnderlayEntity.GetType().GetProperty("sys_EntityTypeState_Id");
                    if (a != null)
                    {
                        a.SetValue(UnderlayEntity, value, null);
                        OnPropertyChanged(_sys_EntityTypeState_Id, "sys_EntityTypeState_Id");
                    }
                }
            }
        }

        private long _sys_EntityTypeState_Id = 0;

        private bool _inEdit = false;
        /// <summary>
        /// Public flag that suppresses change capture, PropertyChanging and PropertyChanged;
        /// SetPropertyValueIgnorePropertyChange holds it true for one reflective write.
        /// </summary>
        public bool IgnorePropertyChange = false;

        public abstract object Clone();

        /// <summary>
        /// Default returns an empty condition; derived types may override it.
        /// </summary>
        public virtual string EntityTypeParentRelationCondition()
        {
            return "";
        }




        /// <summary>
        /// لوکيشن مادر
        /// </summary>
        public virtual string ParentReferenceName { get; set; }

        /// <summary>
        /// Errors added from outside through AddExternalError, one per column key; the first error
        /// added for a key is kept.
        /// </summary>
        private Dictionary<string, string> ValidationErrorList = new Dictionary<string, string>();

        private ObjectAttributeValidator validateProperties = null;
        /// <summary>
        /// Per-property history read by RejectChange, HasOldValue and PropertyChangeList, and
        /// cleared by AcceptChange.
        /// </summary>
        private Dictionary<string, HistoryObject> PropertyTrackHistory = null;

        /// <summary>
        /// Messages from the attribute validator keyed by member name, with at most one message per
        /// error code per member; cleared at the start of each Validate call.
        /// </summary>
        private Dictionary<string, List<ValidateAttribute>> ValidateAttributeDictionary = new Dictionary<string, List<ValidateAttribute>>();

        private class ValidateAttribute
        {
            public int ErrorCode { get; set; }

            public string Error { get; set; }

            public ValidateAttribute(int errorCode, string error)
            {
                ErrorCode = errorCode;
                Error = error;
            }
        }

        #region Constructores

        /// <summary>
        /// Both constructors create the history and relation dictionaries; only this one sets
        /// UnderlayEntity, which sys_EntityTypeState_Id reflects on.
        /// </summary>
        public BindableDTO(object underlayEntity)
        {
            PropertyTrackHistory = new Dictionary<string, HistoryObject>();
            Relations = new Dictionary<string, SmartDataSource>();
            UnderlayEntity = underlayEntity;
        }

        public BindableDTO()
        {
            PropertyTrackHistory = new Dictionary<string, HistoryObject>();
            Relations = new Dictionary<string, SmartDataSource>();
        }
        #endregion

        #region Properties
        public object UnderlayEntity { get; set; }

        [ScriptIgnore]
        public Dictionary<String, SmartDataSource> Relations
        {
            get { return relations; }
            private set { relations = value; }
        }

        [ScriptIgnore]
        public BindableDTO ParentRow
        {
            get { return parentRow; }
            set { parentRow = value; }
        }


        /// <summary>
        /// Follows ParentRow links recursively to the top row, and a row with no parent returns
        /// itself; for grandchild → child → master, each of the three returns master.
        /// </summary>
        [ScriptIgnore]
        public BindableDTO MasterRow
        {
            get
            {
                if (ParentRow == null)
                    return this;
                else
                    return parentRow.MasterRow;
            }
        }


        [ScriptIgnore]
        public SmartDataSource DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public long RealObjectId
        {
            get { return Key; }
        }

        [ScriptIgnore]
        public ISmartDataSourceAssembler BindableDataAssembler { get; set; }

        [ScriptIgnore]
        public BindableDTOExtender Extender
        {
            get { return _extender; }
            set { _extender = value; }
        }

        /// <summary>
        /// True only when both the extender and its provider are set; GetProperties,
        /// HasExtendedWith and GetPropertyEntityValue check it before using the provider.
        /// </summary>
        public bool HasExtended
        {
            get
            {
                return Extender != null && Extender.ExtenderProvider != null;
            }
        }

        public bool HasExtendedWith(string propertyName)
        {
            // Matches extender properties by exact, case-sensitive name.
            return HasExtended && Extender.ExtenderProvider.GetAllProperties().Where(p => p.Name == propertyName).Count() > 0;
        }

        #endregion

        #region ICustomTypeDescriptor

        /// <summary>
        /// These members delegate to TypeDescriptor with noCustomTypeDesc set to true, so the
        /// default reflection-based description is returned and this implementation is not
        /// re-entered.
        /// </summary>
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

        /// <summary>
        /// گرفتن نوع مبدل اين المان
        /// </summary>
        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// گرفتن ايونت اصلي و پيش فرض از اين شيء
        /// </summary>
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// گرفتن پراپرتي پيش فرض اين شيء
        /// </summary>
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// گرفتن ادتيور اين شيء
        /// </summary>
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// گرفتن ايونت هاي اين شيء
        /// </summary>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// گرفتن پراپرتي هاي اين شيء
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // The parameterless overload calls the filtered one with null, which counts as an
            // unfiltered request.
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }
        /// <summary>
        /// گرفتن پراپرتي هاي اين شيء
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            // A null or empty attribute array both count as unfiltered.
            var hasFilteredAttributes = attributes != null && attributes.Length > 0;
            var cachedProps = _propCache;
            var filterCache = _filterCache;

            // A filtered request returns the last built collection while PropertySchemaChanged is
            // false; setting PropertySchemaChanged to true makes the next filtered call rebuild.
            if (hasFilteredAttributes && filterCache != null && !PropertySchemaChanged)
            {
                return filterCache.FilteredProperties;
            }
            else if (!hasFilteredAttributes && cachedProps != null)
            {
                return cachedProps;
            }

            // Rebuild: a reflected property is kept only when one of its attributes has the TypeId
            // of PropertyVisibilityAttribute, so members such as Error and ActionState appear
            // while untagged properties do not.
            cachedProps = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(this, attributes, true))
            {
                if (prop.Attributes.OfType<Attribute>().Where(itm => itm.TypeId == typeof(PropertyVisibilityAttribute)).Count() > 0)
                {
                    cachedProps.Add(prop);

                }
            }
            // Each extender property is wrapped in an EntityPropertyDescriptor and added without
            // checking the attribute filter.
            if (HasExtended)
                foreach (var property in Extender.ExtenderProvider.GetAllProperties())
                {
                    var _prop = new EntityPropertyDescriptor(property);
                    cachedProps.Add(_prop);
                }

            #region SmartDataRow reflections into ICustomTypeDescriptor
            // Public fields, such as IgnorePropertyChange, are exposed as FieldPropertyDescriptor
            // items; the attribute filter applies to them only when attributes were supplied.
            foreach (var field in GetType().GetFields())
            {
                var _prop = new FieldPropertyDescriptor(field);
                if (hasFilteredAttributes == false || _prop.Attributes.Contains(attributes))
                    cachedProps.Add(_prop);
            }

            #endregion


            #region Filter Cache
            // The new collection is stored as the filter cache after either kind of request, and
            // the schema flag is reset so later filtered calls reuse it.
            filterCache = new FilterCache()
            {
                FilteredProperties = cachedProps
            };
            _filterCache = filterCache;
            PropertySchemaChanged = false;
            #endregion
            return cachedProps;
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion

        #region  IEditableObject Membres
        /// <summary>
        /// IsChanged reports only whether an edit session is open, not whether any value differs
        /// from its stored history.
        /// </summary>
        public bool IsChanged { get { return _inEdit; } }
        /// <summary>
        /// BeginEdit, CancelEdit and EndEdit only toggle _inEdit; nothing is snapshotted or
        /// restored here, and restoring values goes through RejectChange.
        /// </summary>
        void IEditableObject.BeginEdit()
        {
            if (_inEdit) return;
            _inEdit = true;
        }

        void IEditableObject.CancelEdit()
        {
            if (!_inEdit) return;

            _inEdit = false;
        }

        void IEditableObject.EndEdit()
        {
            if (!_inEdit) return;

            _inEdit = false;
        }
        #endregion

        #region IRaiseChangePropertyEvent

        /// <summary>
        /// Passes the value to capturePropertyChange unless IgnorePropertyChange is set.
        /// </summary>
        [Obsolete("Use SetPropertyValue<> instead")]
        public void OnBeforePropertyChanged(object propertyValue, string propertyName)
        {
            if (IgnorePropertyChange)
                return;
            capturePropertyChange(propertyName, propertyValue);
        }

        /// <summary>
        /// بروز رسانی واسط کاربري
        /// </summary>
        [Obsolete("Use SetPropertyValue<> instead")]
        public void OnPropertyChanged(object sender, string propertyName)
        {
            if (IgnorePropertyChange)
                return;
            if (PropertyChanged != null)
            {
                // The event is skipped when sender is DBNull.Value; SetPropertyValue<T> passes
                // this as sender, so it always reaches the event.
                if (sender != DBNull.Value)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #region IDataErrorInfo
        /// <summary>
        /// True whenever the merged Error text is not empty or whitespace.
        /// </summary>
        public bool HasError { get { return !string.IsNullOrWhiteSpace(Error); } }

        /// <summary>
        /// ستون خطاهاي ادغام شده
        /// </summary>
        [PropertyVisibility]
        public string Error
        {
            get
            {
                // External errors come first, then validator messages, separated by "/"; external
                // "A" with validator messages "B" and "C" gives "A/B/C".
                if (ValidationErrorList != null)
                {
                    var error = new StringBuilder();
                    foreach (var item in ValidationErrorList.Values)
                    {
                        if (error.Length > 0)
                            error.Append("/" + item);
                        else
                            error.Append(item);
                    }
                    foreach (var item in ValidateAttributeDictionary.Values)
                    {
                        foreach (var attr in item)
                        {
                            if (error.Length > 0)
                                error.Append("/" + attr.Error);
                            else
                                error.Append(attr.Error);
                        }
                    }
                    return error.ToString();
                }
                else return string.Empty;
            }
        }

        /// <summary>
        /// ستون خطاها بر حسب ستون
        /// </summary>
        public string this[string columnName]
        {
            // Validator messages for the column come first, then its external error, joined with a
            // backslash; an unknown column gives an empty string.
            get
            {
                var list = new List<string>();
                if (ValidateAttributeDictionary.ContainsKey(columnName))
                {
                    list = ValidateAttributeDictionary[columnName].Select(f => f.Error).ToList();
                }
                if (ValidationErrorList.ContainsKey(columnName))
                    list.Add(ValidationErrorList[columnName]);
                return string.Join("\\", list);
            }
        }
        #endregion


        /// <summary>
        /// ستون خواندن تغييرات اطلاعاتي
        /// </summary>	
        public virtual void AcceptChange()
        {
            // Added and Modified become Unchanged while Deleted and Detached keep their state;
            // history is cleared in every case, so a later RejectChange has nothing to write back.
            if (RowState == EntityState.Modified || RowState == EntityState.Added)
                RowState = EntityState.Unchanged;
            PropertyTrackHistory.Clear();
        }

        public bool HasOldValue(string propertyName)
        {
            // True only when a changed history entry exists and the pair escapes both false cases:
            // an old value that is null or whose text starts with "0" while the current value is
            // non-null and not "0", or both values non-null. Old null with current null gives
            // true; old 5 with current 7 gives false.
            if (!PropertyTrackHistory.ContainsKey(propertyName))
                return false;
            if (!PropertyTrackHistory[propertyName].PropertyChanged)
                return false;
            var oldvalue = PropertyTrackHistory[propertyName].Value;
            var currValue = GetPropertyValue(propertyName);
            if ((oldvalue == null || oldvalue.ToString().StartsWith("0")) && (currValue != null && currValue.ToString() != "0"))
                return false;
            if (oldvalue != null && currValue != null)
                return false;
            return true;
        }

        /// <summary>
        /// The first capture for a property adds an entry not yet marked changed, whose Value holds
        /// the property name. A second capture marks it changed and stores the value passed in, and
        /// later captures leave it as it is until AcceptChange clears history.
        /// </summary>
        private void capturePropertyChange(string propertyName, object propertyValue)
        {
            bool FirstPropertyChanged = false;
            HistoryObject historyobject = null;
            if (!PropertyTrackHistory.ContainsKey(propertyName))
            {
                //if propertyTrack is not exist in the PropertyTrackHistory then create and add it.
                FirstPropertyChanged = true;
                historyobject = new HistoryObject(false, propertyName);
            }
            else
            {
                //get track of the propertyName from PropertyTrackHistory
                historyobject = PropertyTrackHistory[propertyName];
                if (!historyobject.PropertyChanged)
                {
                    historyobject.PropertyChanged = true;
                    historyobject.Value = propertyValue;
                }
            }
            if (FirstPropertyChanged)
            {
                // A DateTime.MinValue on first capture is not recorded, so the next capture for
                // that property is again treated as the first.
                if (propertyValue is DateTime && (DateTime)propertyValue == DateTime.MinValue)
                {
                    return;
                }

                PropertyTrackHistory.Add(propertyName, historyobject);


            }


        }
        /// <summary>
        /// ستون تغييرات اطلاعاتي
        /// </summary>	
        public List<string> PropertyChangeList
        {
            get
            {
                // Lists tracked property names only while RowState is Modified; otherwise it
                // returns null rather than an empty list.
                if (PropertyTrackHistory != null && RowState == EntityState.Modified)
                    return PropertyTrackHistory.Keys.ToList();
                else
                    return null;
            }

        }



        /// <summary>
        /// ستون برگرداندن تغييرات اطلاعاتي
        /// </summary>	
        public void RejectChange()
        {


            // The three ifs run in order. Added writes values back and becomes Detached. Deleted
            // writes back, becomes Unchanged, and then ActionState is set to 3 over the value the
            // RowState setter wrote. Modified writes back and becomes Unchanged. A row that was
            // Deleted and is now Unchanged does not enter the Modified branch, and history is not
            // cleared here.
            if (RowState == EntityState.Added)
            {
                setOldValue();
                RowState = EntityState.Detached;
            }
            if (RowState == EntityState.Deleted)
            {
                setOldValue();
                RowState = EntityState.Unchanged;
                ActionState = 3;
            }
            if (RowState == EntityState.Modified)
            {
                setOldValue();
                RowState = EntityState.Unchanged;
            }
        }
        /// <summary>
        /// ستون برگرداندن خواندن يک ردايف دامنه
        /// </summary>	
        private void setOldValue()
        {
            // Only entries marked changed are written back, through the non-notifying setter so
            // these writes are not captured again; values that cannot be assigned are dropped
            // silently by that setter.
            foreach (string key in PropertyTrackHistory.Keys)
            {
                HistoryObject rec = PropertyTrackHistory[key];
                if (rec.PropertyChanged)
                {
                    SetPropertyValueIgnorePropertyChange(key, rec.Value);
                }
            }
        }

        /// <summary>
        /// اضافه کردن ستون ارتباط اين ردايف با سطر(ها) ي ديگر
        /// </summary>
        public void AddRelation(string name, SmartDataSource ds)
        {
            // An existing name with a non-null value is overwritten in place; any other name is
            // added.
            if (Relations.Where(r => r.Key == name).FirstOrDefault().Value != null)
                Relations[name] = ds;
            else
                Relations.Add(name, ds);
        }

        /// <summary>
        /// گرفتن ارتباط ها
        /// </summary>
        public IList<SmartDataSource> GetRelation()
        {
            // LoadAllDetails first runs every property getter, so any getter that registers a
            // relation, for example through CreateDetailDataSource, has done so before the values
            // are copied into the list.
            LoadAllDetails();
            return Relations.Select(p => p.Value).ToList();
        }

        private void LoadAllDetails()
        {
            // TypeDescriptor.GetProperties on this instance goes through this class's
            // ICustomTypeDescriptor, so the visible, extender and field descriptors are all read;
            // the values are discarded.
            var validProps = TypeDescriptor.GetProperties(this).Cast<PropertyDescriptor>().Select(
                                   pd => pd);

            foreach (var prop in validProps)
            {
                prop.GetValue(this);
            };
        }

        /// <summary>
        /// گرفتن ارتباط خاص
        /// </summary>
        public SmartDataSource GetRelation(string relationName)
        {
            // Returns null both for an unknown name and for a name mapped to null.
            var subject =
                Relations.FirstOrDefault(p => p.Key == relationName);
            if (subject.Value != null)
                return subject.Value;
            return null;
        }
        public void ClearExternalError()
        {
            // Clears only external errors; validator messages stay until the next Validate call.
            ValidationErrorList.Clear();
        }
        /// <summary>
        /// ستون اضافه کردن خطا به ليست خطاها
        /// </summary>
        public void AddExternalError(string columnKey, string error)
        {
            // A second error for the same column key is ignored, so the first one stays.
            if (!ValidationErrorList.ContainsKey(columnKey))
            {
                ValidationErrorList.Add(columnKey, error);
            }
        }

        /// <summary>
        /// ستون معتبر سازي با استفاده از قسمت اعتبار سنجي شرکت
        /// </summary>
        public bool Validate(object DTO)
        {
            #region راه‌اندازي شيء اعتبارسنجي
            // The validator is created and its Validated handler subscribed only once, so repeated
            // calls do not add handlers. Validator messages are cleared before the state check, so
            // a Detached or Deleted row ends with none and reports valid.
            if (validateProperties == null)
            {
                validateProperties = new ObjectAttributeValidator();
                validateProperties.Validated += validateProperties_Validated;
            }
            ValidateAttributeDictionary.Clear();
            #endregion
            if (RowState == EntityState.Detached || RowState == EntityState.Deleted)
                return true;
            // The boolean comes from the validator, and ValidateAttributeDictionary is filled by
            // validateProperties_Validated whenever the validator raises Validated.
            var result = validateProperties.Validate(DTO);
            return (result);
        }

        /// <summary>
        /// رخداد اعبال وضعيت اعتبارسنجي در واسط کاربري
        /// </summary>
        void validateProperties_Validated(object sender, ValidationEventArgs e)
        {
            // Only a failed validation is processed; each failed log entry with a handled code
            // becomes a message built from the member's caption, taken from DescriptionHelper, and
            // the rule's values.
            string error = string.Empty;
            if (!e.Validation.Result)
            {

                foreach (EnterpriseFramework.Validation.Engine.RuleExecutionResult RE in e.Validation.Logs)
                {
                    if (!RE.Result)
                    {
                        // Codes 100 and 101 share one message; 104 and 105 choose their message by
                        // whether the bound is inclusive; 106 depends on both inclusive flags.
                        switch (RE.Identifier.ErrorCode)
                        {
                            case 100:
                            case 101:
                                error = string.Format("اطلاعات  ستون   ({0})  نمي تواند خالي باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name));
                                break;
                            case 102:
                                error = string.Format("اطلاعات  ستون   ({0})  بايد برابر {1} باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), e.ValidatedPart.Value);
                                break;
                            case 103:
                                error = string.Format("طول  اطلاعات  ستون   ({0}) بايد  بزرگتر مساوي  {1} و  كوچكتر مساوي {2} باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), RE.Identifier.Minimum, RE.Identifier.Maximum);
                                break;
                            case 104:
                                if (RE.Identifier.orEqualLower)
                                    error = string.Format("اطلاعات  ستون   ({0}) بايد   كوچكتر  مساوي {1} باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), RE.Identifier.Minimum, RE.Identifier.Maximum);
                                else error = string.Format("اطلاعات  ستون   ({0}) بايد   كوچكتر  از {1} باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), RE.Identifier.Minimum, RE.Identifier.Maximum);
                                break;
                            case 105:
                                if (RE.Identifier.orEqualUper)
                                    error = string.Format("اطلاعات  ستون   ({0}) بايد  بزرگتر  مساوي \u200D{1} باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), RE.Identifier.Minimum, RE.Identifier.Maximum);
                                else error = string.Format("اطلاعات  ستون   ({0}) بايد  بزرگتر \u200D از {1} باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), RE.Identifier.Minimum, RE.Identifier.Maximum);
                                break;
                            case 106:
                                // The four ifs cover every combination of the two inclusive flags.
                                // Only the both-inclusive message uses GreaterThan as the lower
                                // value; the other three use Minimum.
                                if (RE.Identifier.orEqualUper && RE.Identifier.orEqualLower)

                                    error = string.Format("اطلاعات  ستون   ({0}) بايد  بزرگتر مساوي  \u200D{1} و  كوچكتر مساوي  {2} باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), RE.Identifier.GreaterThan, RE.Identifier.smallerthan);
                                if ((!RE.Identifier.orEqualUper && RE.Identifier.orEqualLower))

                                    error = string.Format("اطلاعات  ستون   ({0}) بايد  بزرگتر از \u200D{1} و كوچكتر مساوي  {2} باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), RE.Identifier.Minimum, RE.Identifier.smallerthan);
                                if ((RE.Identifier.orEqualUper && !RE.Identifier.orEqualLower))
                                    error = string.Format("اطلاعات  ستون   ({0}) بايد  بزرگتر مساوي  \u200D{1} و  كوچكتر  از {2} باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), RE.Identifier.Minimum, RE.Identifier.smallerthan);
                                if ((!RE.Identifier.orEqualUper && !RE.Identifier.orEqualLower))

                                    error = string.Format("اطلاعات  ستون   ({0}) بايد  بزرگتر \u200D از {1} و كوچكتر  از {2} باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), RE.Identifier.Minimum, RE.Identifier.smallerthan);
                                break;
                            case 107:
                                error = string.Format("اطلاعات  ستون   ({0}) بايد با فرمت (.<User>@<Host>) باشد.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name));
                                break;
                            case 110:
                                error = string.Format("اطلاعات  ستون   ({0}) تکميل نيست.", DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name));
                                break;
                            default:
                                break;
                        }
                        // Messages are grouped by member name with at most one per error code; a
                        // repeat of the same code for the same member keeps the first message.
                        if (!RE.Result && RE.Identifier.ErrorCode >= 100 && RE.Identifier.ErrorCode <= 110)
                        {
                            if (ValidateAttributeDictionary.ContainsKey(e.ValidatedPart.Name))
                            {
                                var validateAttrs = ValidateAttributeDictionary[e.ValidatedPart.Name];
                                var item = validateAttrs.FirstOrDefault(f => f.ErrorCode == RE.Identifier.ErrorCode);
                                if (item == null)
                                    validateAttrs.Add(new ValidateAttribute(RE.Identifier.ErrorCode, error));
                            }
                            else
                            {
                                var list = new List<ValidateAttribute>();
                                list.Add(new ValidateAttribute(RE.Identifier.ErrorCode, error));
                                ValidateAttributeDictionary.Add(e.ValidatedPart.Name, list);
                            }

                        }

                    }
                }

            }
        }


        /// <summary>
        /// گرفتن مقدار پراپرتي به صورت نال 
        /// </summary>
        public object GetPropertyNullableValue(string propertyName)
        {
            // Same lookup as GetPropertyValue; an unknown name gives null.
            PropertyInfo p = GetProperty(propertyName);
            if (p != null)
                return p.GetValue(this, null);
            else return null;

        }

        /// <summary>
        /// گرفتن ستون روي شيء
        /// </summary>
        public PropertyInfo GetProperty(string propertyName)
        {
            // Type.GetProperty with only a name finds a public property on the runtime type,
            // case-sensitively; extender properties and fields are not found.
            return GetType().GetProperty(propertyName);
        }

        public PropertyEntityValue GetPropertyEntityValue(string propertyName)
        {
            // Without an extender the result is null; otherwise the provider's lookup result
            // supplies its ExtenderObjectModel.
            if (HasExtended)
            {
                var property = Extender.ExtenderProvider.GetProperty(propertyName);
                return property.ExtenderObjectModel;
            }
            return null;
        }

        /// <summary>
        /// گرفتن مقدار ستون ئ روي شيء
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            PropertyInfo p = GetProperty(propertyName);

            if (p != null)
            {
                return p.GetValue(this, null);
            }
            else return null;
        }
        /// <summary>
        /// قراردادن مقدار ستون ئ روي شيء
        /// </summary>
        public void SetPropertyValue(string propertyName, object Value)
        {
            // An unknown name is ignored, and any exception from the write, such as a type
            // mismatch or a missing setter, is dropped silently.
            PropertyInfo p = GetProperty(propertyName);
            try
            {
                if (p != null)
                {
                    p.SetValue(this, Value, null);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// قراردادن مقدار ستون روي شيء بدون انجام رويداد
        /// </summary>
        public void SetPropertyValueIgnorePropertyChange(string propertyName, object Value)
        {
            PropertyInfo p = GetProperty(propertyName);

            // The flag is set before the write and reset in finally, and read-only properties are
            // skipped. The flag is reset to false, not to its earlier value, so a caller that had
            // set it true finds it false afterwards.
            IgnorePropertyChange = true;
            try
            {
                if (p != null)
                {
                    if (p.CanWrite)
                        p.SetValue(this, Value, null);
                }

            }
            catch
            {

            }
            finally
            {
                IgnorePropertyChange = false;
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity.PropertyChangingCancelEventArgs> PropertyChanging;

        /// <summary>
        /// Returns true when the change may go ahead. Capture runs before subscribers can cancel,
        /// so a cancelled change still leaves a history entry.
        /// </summary>
        protected bool OnPropertyChanging(string propertyName, object currentValue, object newValue)
        {

            if (IgnorePropertyChange)
                return true;
            //این خط بدلیل الزامِ بررسی تغییرات اطلاعات مستر قبل از هر عملیات ذخیره سازی براي آگاهی بودن
            //در اینجا  قرار گرفته شده است
            capturePropertyChange(propertyName, currentValue);
            if (PropertyChanging != null)
            {
                EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity.PropertyChangingCancelEventArgs e =
                    new EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity.PropertyChangingCancelEventArgs(propertyName, currentValue, newValue);
                PropertyChanging(this, e);
                return !e.Cancel;
            }
            return true;
        }

        /// <summary>
        /// بروز رسانى اطلاعات فیلد مورد نظر و سپس بروزسانى واسط گرافیکى و فعال کردن دکمه ذخیره سازى
        /// </summary>
        /// <typeparam name="PropertyType">نوع فیلد</typeparam>
        /// <param name="propertyName">نام فیلد</param>
        /// <param name="prop">متغییر حاوى مقدار</param>
        /// <param name="newValue">مقدار منقرب در متغییر</param>
        public void SetPropertyValue<PropertyType>(string propertyName,
            ref PropertyType prop, PropertyType newValue)
        {
            // Object.Equals handles nulls, so an equal value does nothing: no capture and no
            // events. With prop 5 and newValue 6, 5 is passed to capture, PropertyChanging is
            // raised, and if nobody cancels, 6 is assigned and PropertyChanged is raised.
            if (!Object.Equals(prop, newValue))
            {
                var validChange = OnPropertyChanging(propertyName, prop, newValue);
                if (validChange)
                {
                    prop = newValue;
                    OnPropertyChanged(this, propertyName);
                }
            }
        }

        /// <summary>
        /// Holds RowState as an int except while the state is Deleted; RejectChange also sets it
        /// directly.
        /// </summary>
        [PropertyVisibility]
        public virtual int ActionState { get; set; }

        #region APIs for Modify ActionState
        public virtual EntityState RowState
        {
            get { return _rowState; }
            set
            {
                // Setting Deleted leaves ActionState at its previous value.
                _rowState = value;
                if (value != EntityState.Deleted)
                    ActionState = (int)value;
            }
        }
        #endregion

        /// <summary>
        /// Returns the registered source when it is already loaded or this row is Detached.
        /// Otherwise, when DataSource and BindableDataAssembler are set, it creates a source linked
        /// to this row and registers it. For a row that is not Detached it then asks the assembler
        /// to reload it and reads the entry back from Relations, so the ref parameter receives
        /// whatever ReLoad left under that name, and marks it loaded.
        /// </summary>
        public void CreateDetailDataSource(Type bindableType, Type dtoType, ref SmartDataSource currentDetail, string relationName)
        {
            if (Relations.ContainsKey(relationName))
            {
                currentDetail = (SmartDataSource)Relations[relationName];
                if (RowState == EntityState.Detached || currentDetail.Loaded)
                    return;
            }

            // Without a data source or assembler, currentDetail keeps either what the caller
            // passed in or the unloaded registered source.
            if (DataSource == null || BindableDataAssembler == null)
                return;

            currentDetail = new SmartDataSource(bindableType, dtoType, BindableDataAssembler);
            currentDetail.ParentRow = this;
            currentDetail.ParentDS = DataSource;
            AddRelation(relationName, currentDetail);

            if (RowState != EntityState.Detached)
            {
                BindableDataAssembler.ReLoad(DataSource, this, currentDetail, relationName);

                currentDetail = (SmartDataSource)Relations[relationName];
                currentDetail.Loaded = true;
            }
        }

        public void PopulateDetailDataSource(string relationName, SmartDataSource newDetail)
        {
            // Null removes the relation. Any other source is stored only when it is a different
            // instance from the current one, and it is linked to this row only when DataSource is
            // set.
            if (newDetail == null)
            {
                if (Relations.ContainsKey(relationName))
                    Relations.Remove(relationName);

                return;
            }

            SmartDataSource currentDetail = null;

            if (Relations.ContainsKey(relationName))
                currentDetail = (SmartDataSource)Relations[relationName];
            else
            {
                // A placeholder null entry; a non-null newDetail never equals null by reference,
                // so it is replaced below.
                Relations.Add(relationName, null);
            }

            if (!ReferenceEquals(currentDetail, newDetail))
            {
                currentDetail = newDetail;

                if (DataSource != null && currentDetail != null)
                {
                    currentDetail.Loaded = true;
                    currentDetail.ParentRow = this;
                    currentDetail.ParentDS = DataSource;
                }

                Relations[relationName] = currentDetail;
            }
        }

        /// <summary>
        /// Set true to make the next filtered GetProperties call rebuild; GetProperties resets it
        /// to false.
        /// </summary>
        public bool PropertySchemaChanged { get; set; }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Holder for the last built descriptor collection; GetProperties sets only FilteredProperties.
    /// </summary>
    internal class FilterCache
    {
        public Attribute[] Attributes;
        public PropertyDescriptorCollection FilteredProperties;

        public bool IsValid(Attribute[] other)
        {
            // Compares element by element with Attribute.Match in order, and either array being
            // null or a length mismatch gives false; the same two attributes in swapped order do
            // not match.
            if (other == null || Attributes == null)
                return false;
            if (Attributes.Length != other.Length)
                return false;

            for (int i = 0; i < other.Length; i++)
            {
                if (!Attributes[i].Match(other[i]))
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// History entry for one property: PropertyChanged marks whether Value holds a captured earlier
    /// value that RejectChange will write back.
    /// </summary>
    internal class HistoryObject
    {
        public HistoryObject(bool propertyChanged, object value)
        {
            PropertyChanged = propertyChanged;
            Value = value;
        }

        public bool PropertyChanged { get; set; }

        public object Value { get; set; }
    }
    #endregion
}
