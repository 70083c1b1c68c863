/*
 * Base class for domain entities that tracks an ObjectState, sends property writes through
 * SetPropertyValue so they can be vetoed, announced and revalidated, and keeps per-property error
 * messages for IDataErrorInfo. Detail collections are cached per property name in DetailProps.
 * When the entity's Collection implements IDataSource they are loaded through its PropertyLoader;
 * otherwise they are local FixupCollections. Validation combines attribute rules from
 * ObjectAttributeValidator, whose Validated event fills the error dictionary, with uniqueness
 * checks against the data source, and errors are copied to MasterRow under the collection's name.
 * ManualTracking starts false, so veto checks and change events stay off until it is set directly
 * or a SetPropertyValue(string, ...) call turns it on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;
using EnterpriseFramework.BaseArchitect.DDD.Common.StateFull;
using EnterpriseFramework.Validation;
using EnterpriseFramework.Validation.Engine;
using System.Text;
using System.Collections.Concurrent;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.DomainObject
{
    [DataContract]
    public abstract class BaseEntity : IBaseEntity, IStateFull, INotifyPropertyChanged, INotifyPropertyChanging, IDataErrorInfo, IEntityKey, ICloneable
    {
        /// <summary>
        /// Backing field shared by ObjectState and ActionState.
        /// </summary>
        private ObjectState _ObjectState;

        /// <summary>
        /// Cache of detail collections keyed by property name; the DetailProps property creates it
        /// on first use.
        /// </summary>
        private Dictionary<string, IEnumerable<BaseEntity>> _detailProps;

        /// <summary>
        /// While ManualTracking is on, OnPropertyChanging refuses names listed here, so their
        /// fields keep the old value.
        /// </summary>
        public List<string> ReadonlyProperties { get; internal set; } = new();

        public BaseEntity()
        {
        }

        public virtual string EntityTypeParentRelationCondition()
        {
            return "";
        }

        /// <summary>
        /// Reads the same state as ObjectState but has no DataMember attribute, so the data
        /// contract serializer does not include it.
        /// </summary>
        public ObjectState ActionState
        {
            get
            {
                return _ObjectState;
            }
        }

        [DataMember]
        public ObjectState ObjectState
        {
            get { return _ObjectState; }
            set
            {
                _ObjectState = value;

            }
        }

        public List<string> ChangedProperties { get; set; }

        [DataMember]
        public BaseEntity OldState { get; set; }

        /// <summary>
        /// True only when the state is Modified and ChangedProperties holds at least one name; a
        /// Modified entity with a null or empty ChangedProperties gives false.
        /// </summary>
        public bool IsRealModify
        {
            get
            {
                if (this.ChangedProperties != null
                    && this.ChangedProperties.Count > 0
                    && this.ObjectState == ObjectState.Modified)
                    return true;
                else
                    return false;

            }
        }

        /// <summary>
        /// True when at least one error entry exists, whether it came from attribute rules,
        /// uniqueness checks or AddExternalError.
        /// </summary>
        public bool HasError
        {
            get
            {
                return (this._validationErrorList != null
                    && this._validationErrorList.Any());

            }
        }

        /// <summary>
        /// Follows MasterRow links upward and returns the first entity whose MasterRow is null;
        /// each step recurses once, so the chain must end.
        /// </summary>
        private IBaseEntity GetMasterRow(IBaseEntity entity)
        {
            if (entity.MasterRow == null)
                return entity;
            else
                return GetMasterRow(entity.MasterRow);
        }

        /// <summary>
        /// For an entity with no master this returns the entity itself.
        /// </summary>
        public IBaseEntity MainMasterRow
        {
            get
            {
                var mastertRow = GetMasterRow(this);
                return mastertRow;
            }
        }

        /// <summary>
        /// Owning collection; when it implements IDataSource it enables detail loading, uniqueness
        /// checks, field-name translation and original-value lookup.
        /// </summary>
        public ICollection Collection { get; set; }

        public virtual long MasterKey { get; set; }

        public IBaseEntity MasterRow { get; set; }

        #region DetailProps


        private Dictionary<string, IEnumerable<BaseEntity>> DetailProps
        {
            get
            {
                if (_detailProps == null)
                    _detailProps = new Dictionary<string, IEnumerable<BaseEntity>>();
                return _detailProps;
            }
        }




        #endregion


        #region IValidating Implementation

        public event EventHandler<PropertyChangingCancelEventArgs> PropertyChanging;
        /// <summary>
        /// Returns whether a change may go ahead. With ManualTracking off it allows everything and
        /// skips both the read-only list and the event; otherwise a read-only name is refused and
        /// any handler can cancel through args.Cancel.
        /// </summary>
        protected bool OnPropertyChanging(string propertyName, object currentValue, object newValue)
        {

            if (!ManualTracking)
                return true;

            if (ReadonlyProperties != null && ReadonlyProperties.Contains(propertyName))
            {
                return false;
            }

            if (PropertyChanging != null)
            {
                PropertyChangingCancelEventArgs args = new PropertyChangingCancelEventArgs(propertyName, currentValue, newValue);
                PropertyChanging(this, args);
                return !args.Cancel;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns the cached collection for propertyName, or builds one. A data source entity asks
        /// the PropertyLoader, passing refreshCollection so ReloadRelation can force a fresh load,
        /// while a standalone entity gets an empty FixupCollection. The new collection is stored
        /// before it is returned, so later calls reuse it.
        /// </summary>
        protected ICollection<T> CreateDetailDataSource<T>(string propertyName)
              where T : BaseEntity
        {

            if (this.DetailProps.ContainsKey(propertyName))
                return this.DetailProps[propertyName] as ICollection<T>;
            else
            {
                if (this.DataSourceEntity)
                {
                    if (this.Collection != null)
                    {
                        var datasource = ((IDataSource)this.Collection).PropertyLoader.LoadProperty<T>(this, propertyName, this.refreshCollection);
                        DetailProps.Add(propertyName, datasource);
                        return datasource;
                    }
                }
                else
                {
                    FixupCollection<T> detailCollection = new FixupCollection<T>();
                    detailCollection.CollectionChanged += Fixuplon_LoanDetailRule;
                    DetailProps.Add(propertyName, detailCollection);
                    return detailCollection;
                }

                return null;
            }

        }

        void Fixuplon_LoanDetailRule(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (BaseEntity item in e.NewItems)
                {
                }
            }

            if (e.OldItems != null)
            {
                foreach (BaseEntity item in e.OldItems)
                {
                }
            }
        }

        /// <summary>
        /// Stores value as the collection for propertyName, replacing any earlier one, and for
        /// standalone entities hooks its CollectionChanged event.
        /// </summary>
        protected void PopulateDetailDataSource<T>(string propertyName, ICollection<T> value)
              where T : BaseEntity
        {


            if (this.DetailProps.ContainsKey(propertyName))
            {
                if (this.DetailProps[propertyName] != value)
                    this.DetailProps[propertyName] = value;
            }
            else
                this.DetailProps.Add(propertyName, value);

            if (!this.DataSourceEntity)
            {
                FixupCollection<T> datasource = value as FixupCollection<T>;
                if (datasource != null)
                {
                    // Unsubscribing first keeps the handler attached only once when the same
                    // collection is populated again.
                    datasource.CollectionChanged -= Fixuplon_LoanDetailRule;
                    datasource.CollectionChanged += Fixuplon_LoanDetailRule;
                }
            }
        }

        #region DetailFetcher
        /// <summary>
        /// Unless onlyLoaded is true, every detail property is read first so its getter runs. The
        /// result keeps only cached collections that implement IDataSource, so local
        /// FixupCollections are left out.
        /// </summary>
        public List<IDataSource> GetRelation(bool onlyLoaded = false)
        {
            if (!onlyLoaded)
                LoadAllDetails();
            var datasourceRelations = this.DetailProps.Values.Select(f => f as IDataSource).Where(f => f != null).ToList();
            return datasourceRelations;


        }

        static Stopwatch sw = new Stopwatch();
        private void LoadAllDetails()
        {
            sw.Start();
            // Matches only properties whose declared type is exactly ICollection<T>; properties
            // typed as List<T> or other collection types are not selected.
            var detailProps = TypeDescriptor.GetProperties(this).Cast<PropertyDescriptor>()
                .Where(pd => pd.PropertyType.IsGenericType)
                .Where(pd => pd.PropertyType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.ICollection<>));
            foreach (var detailProp in detailProps)
            {
                // Reading the value runs the property's getter; the returned object is not used.
                var list=detailProp.GetValue(this);
            }
            sw.Stop();
        }

        #endregion

        #endregion



        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only while ManualTracking is on and the name is trackable, but
        /// revalidates the property whenever the state is Modified or Added, with or without
        /// tracking.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (ManualTracking && IsTrackableProperty(propertyName))
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            if ((ObjectState == ObjectState.Modified) || (ObjectState == ObjectState.Added))
                this.Validate(new string[] { propertyName });
        }
        /// <summary>
        /// Case-insensitive test that excludes gnr_Person_IdModifier and any name ending in
        /// _ModifyTime or _Deleted. For example, Loan_ModifyTime is excluded, while ModifyTime
        /// alone, which lacks the underscore, stays trackable.
        /// </summary>
        private bool IsTrackableProperty(string PropertyName)
        {
            bool res = true;
            if (PropertyName.ToLower() == "gnr_Person_IdModifier".ToLower() ||
                PropertyName.ToLower().EndsWith("_" + "ModifyTime".ToLower()) ||
                PropertyName.ToLower().EndsWith("_" + "Deleted".ToLower()) )
                res = false;
            return res;
        }
        #endregion

        /// <summary>
        /// True only when entity is not null, both sides have the same type as reported by
        /// Helper.GetType, and their Key values are equal.
        /// </summary>
        public bool EqualWith(BaseEntity entity)
        {
            bool res = false;
            if (entity != null)
            {
                Type tType = Helper.GetType(this);
                Type entityType = Helper.GetType(entity);
                if (tType== entityType)
                    if (Key == entity.Key)
                        res = true;
            }
            return res;
        }
        /// <summary>
        /// Shared across all instances and threads; maps each entity type to the names of its
        /// public instance properties marked with UniqMemberAttribute.
        /// </summary>
        private static ConcurrentDictionary<Type, List<string>> cacheUniqField = new ConcurrentDictionary<Type, List<string>>();
      

        /// <summary>
        /// Fills the cache once per type, and a type with no marked properties gets an empty list.
        /// Because of TryAdd, two threads racing on the first call do not throw, and the first list
        /// stored wins.
        /// </summary>
        private void CacheUniqMembers()
        {
            Type type = GetType();
            if (cacheUniqField.ContainsKey(type))
                return;
            List<string> fields = new List<string>();
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo propertyInfo in properties)
            {
                 if (Attribute.IsDefined(propertyInfo, typeof(UniqMemberAttribute)))
                {
                    fields.Add(propertyInfo.Name);
                }
            }
            cacheUniqField.TryAdd(type, fields);


        }

        /// <summary>
        /// Validates only the named members. Their previous errors are removed first, then the
        /// validator's Validated event adds new ones through validationResult_Validated. Errors for
        /// other members stay, and Unchanged or Deleted entities always pass.
        /// </summary>
        public bool Validate(string[] members)
        {
            var validationResult = new ObjectAttributeValidator();
            validationResult.Validated += validationResult_Validated;
            if (this._validationErrorList == null)
                this._validationErrorList = new Dictionary<string, string>();
            if (this.ObjectState == ObjectState.Unchanged
                || this.ObjectState == ObjectState.Deleted)
                return true;
            else
            {
                foreach (var item in members)
                {
                    this._validationErrorList.Remove(item);
                }
                bool a = validationResult.Validate(this, members);
                return a;
            }

        }

        /// <summary>
        /// Full validation that replaces the error dictionary, so errors added earlier through
        /// AddExternalError are dropped too. Unchanged or Deleted entities pass at once; otherwise
        /// attribute rules run and, when the entity is in a data source, each unique member is
        /// checked.
        /// </summary>
        public bool Validate()
        {
            var validationResult = new ObjectAttributeValidator();
            validationResult.Validated += validationResult_Validated;
            this._validationErrorList = new Dictionary<string, string>();
            if (this.ObjectState == ObjectState.Unchanged
                || this.ObjectState == ObjectState.Deleted)
                return true;
            else
            {
          bool   a = validationResult.Validate(this);

                if (this.Collection is IDataSource)
                {
                    CacheUniqMembers();
                    Type type = GetType();
                    if (cacheUniqField.ContainsKey(type))
                    {
                        List<String> uniqFields = cacheUniqField[type];
                        foreach (string uniqField in uniqFields)
                        {
                            string uniqField2 = uniqField;
                            // A false result marks the whole validation failed and adds a fixed
                            // message under that member, which AddExternalError also forwards to
                            // the master row.
                            var res = ((IDataSource)this.Collection).IsUniqMember(this, uniqField);
                            if (res == false)
                            {
                                a = false;
                                var errorMessage = " مقدار وارد شده تکراري مي باشد";
                                AddExternalError(uniqField2, errorMessage);
                            }
                        }
                    }
                }

                return a;
            }

        }





        /// <summary>
        /// Handler for the validator's Validated event. For each failed rule log it picks a message
        /// by error code, formats in the rule's bounds or the expected value, and records it under
        /// the validated member's name.
        /// </summary>
        private void validationResult_Validated(object sender, ValidationEventArgs e)
        {
            {
                string errorMessage = String.Empty;
                if (!e.Validation.Result)
                {
                    foreach (RuleExecutionResult item in e.Validation.Logs)
                    {
                        if (!item.Result)
                        {
                            switch (item.Identifier.ErrorCode)
                            {
                                case RuleErrorCode.VALIDATION_NOT_NULLABLE:
                                case RuleErrorCode.VALIDATION_NOT_EMPTY:
                                    errorMessage = String.Format("نمي تواند خالي باشد");
                                    break;
                                case RuleErrorCode.VALIDATION_EQUALITY_ERROR:
                                    errorMessage = String.Format("بايد برابر {0} باشد", e.ValidatedPart.Value);
                                    break;
                                case RuleErrorCode.VALIDATION_BOUNDAERY_ERROR:
                                    errorMessage = String.Format("طول اطلاعات بايد بزرگتر مساوي  {0} و كوچكتر مساوي {1} باشد.", item.Identifier.Minimum, item.Identifier.Maximum);
                                    break;
                                case RuleErrorCode.VALIDATION_SMALLER_THAN:
                                    if (item.Identifier.orEqualLower)
                                        errorMessage = String.Format("بايد كوچكتر مساوي {0} باشد", item.Identifier.Minimum, item.Identifier.Maximum);
                                    else
                                        errorMessage = String.Format("بايد كوچكتر از {0} باشد", item.Identifier.Minimum, item.Identifier.Maximum);
                                    break;
                                case RuleErrorCode.VALIDATION_GREATER_THAN:
                                    if (item.Identifier.orEqualUper)
                                        errorMessage = String.Format("بايد بزرگتر مساوي \u200D{0} باشد", item.Identifier.Minimum, item.Identifier.Maximum);
                                    else
                                        errorMessage = String.Format("بايد بزرگتر از {0} باشد", item.Identifier.Minimum, item.Identifier.Maximum);
                                    break;
                                case RuleErrorCode.VALIDATION_BETWEEN:
                                    // The four conditions cover every combination of the two
                                    // flags, so exactly one message is chosen.
                                    if ((item.Identifier.orEqualUper == true && item.Identifier.orEqualLower == true))
                                        errorMessage = String.Format("بايد بزرگتر مساوي \u200D{0} و كوچكتر مساوي {1} باشد", item.Identifier.GreaterThan, item.Identifier.smallerthan);
                                    if ((item.Identifier.orEqualUper == false && item.Identifier.orEqualLower == true))
                                        errorMessage = String.Format("بايد بزرگتر از \u200D{0} و كوچكتر مساوي {1} باشد", item.Identifier.Minimum, item.Identifier.smallerthan);
                                    if ((item.Identifier.orEqualUper == true && item.Identifier.orEqualLower == false))
                                        errorMessage = String.Format("بايد بزرگتر مساوي \u200D{0} و كوچكتر از {1} باشد", item.Identifier.Minimum, item.Identifier.smallerthan);
                                    if ((item.Identifier.orEqualUper == false && item.Identifier.orEqualLower == false))
                                        errorMessage = String.Format("بايد بزرگتر از {0} و كوچكتر از {1} باشد", item.Identifier.Minimum, item.Identifier.smallerthan);
                                    break;
                                case RuleErrorCode.VALIDATION_MATCH_PATTERN_ERROR:
                                    errorMessage = String.Format("بايد با فرمت (.<User>@<Host>) باشد.");
                                    break;
                                case RuleErrorCode.VALIDATION_COMPLETE_INFO:
                                    errorMessage = String.Format("اطلاعات تکميل نيست.");
                                    break;
                                default: break;
                            }
                            if (item.Result == false)
                            {
                                // Only codes from VALIDATION_NOT_NULLABLE through
                                // VALIDATION_COMPLETE_INFO, in the enum's order, are recorded.
                                if (item.Identifier.ErrorCode >= RuleErrorCode.VALIDATION_NOT_NULLABLE
                                    && item.Identifier.ErrorCode <= RuleErrorCode.VALIDATION_COMPLETE_INFO)
                                    AddExternalError(e.ValidatedPart.Name, errorMessage);
                            }
                        }
                    }
                }
            }
        }

        #region IDataErrorInfo Members
        /// <summary>
        /// Maps a member name to its message, with repeated errors joined into one entry.
        /// DataMember makes the errors travel with the serialized entity.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        Dictionary<string, string> _validationErrorList;

        /// <summary>
        /// Lists every error as the translated name, a colon and the message, one per line; for
        /// example, an entry Amount with message x gives Amount:x followed by a line break. A null
        /// dictionary gives an empty string.
        /// </summary>
        public string Error
        {
            get
            {
                if (this._validationErrorList != null)
                {
                    var sn = new StringBuilder();
                    foreach (var validationResult in _validationErrorList)
                    {
                        var message = string.Format("{0}:{1}",TranslateFieldName( validationResult.Key), validationResult.Value);
                        sn.AppendLine(message);
                    }
                    return sn.ToString();
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Per-instance cache from property name to translated name, built on the first translation
        /// call.
        /// </summary>
        Dictionary<string, string> _translatedFields = null;
        /// <summary>
        /// Without an IDataSource collection the name comes back unchanged. Otherwise the first
        /// call asks the data source to translate every property carrying
        /// PropertyVisibilityAttribute, and names outside that set are returned as given. The cache
        /// is not rebuilt if Collection changes later.
        /// </summary>
        public string TranslateFieldName(string fieldName)
        {
            if (!(this.Collection is IDataSource))
                return fieldName;

            if (this._translatedFields == null)
            {
                this._translatedFields = new Dictionary<string, string>();
                var fields = this.GetType().GetProperties().Where(f => f.GetCustomAttributes(typeof(PropertyVisibilityAttribute), false).Any());
                foreach (var PropertyDescriptor in fields)
                {
                    var translatedField=((IDataSource)this.Collection).TranslateFieldName(PropertyDescriptor.Name);
                    this._translatedFields.Add(PropertyDescriptor.Name, translatedField);
                }
            }
            if (this._translatedFields.ContainsKey(fieldName))
                return this._translatedFields[fieldName];
            else
                return fieldName;

        }

        /// <summary>
        /// IDataErrorInfo lookup for one column; returns an empty string when that column has no
        /// error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (this._validationErrorList != null
                    && this._validationErrorList.Count > 0
                    && _validationErrorList.ContainsKey(columnName))
                    return _validationErrorList[columnName];
                else
                    return String.Empty;
            }
        }

        /// <summary>
        /// Empties the dictionary but keeps the instance; a later Validate() replaces it anyway.
        /// </summary>
        public void ClearExternalError()
        {
            if (this._validationErrorList != null)
                this._validationErrorList.Clear();
        }

        /// <summary>
        /// A second error for the same key is appended after a backslash, so "a" then "b" becomes
        /// a\b. When the entity has a master and sits in a data source, the error is also added to
        /// the master under the collection's CollectionName, so the parent reports its details'
        /// errors.
        /// </summary>
        public void AddExternalError(string columnKey, string error)
        {
            if (this._validationErrorList == null)
                this._validationErrorList = new Dictionary<string, string>();
            if (_validationErrorList.ContainsKey(columnKey))
                _validationErrorList[columnKey] = _validationErrorList[columnKey] + "\\" + error;
            else
                _validationErrorList.Add(columnKey, error);

            if (this.MasterRow != null
                && this.Collection is IDataSource)
                this.MasterRow.AddExternalError(((IDataSource)this.Collection).CollectionName, error);

        }

        /// <summary>
        /// Returns the entity's own dictionary when one exists, so a caller that changes it changes
        /// the entity's errors. Otherwise it returns a new empty dictionary that is not stored.
        /// </summary>
        public Dictionary<string, string> GetExternalErrors()
        {
            if (this._validationErrorList != null)
                return this._validationErrorList;
            else
                return new Dictionary<string, string>();
        }
        #endregion


        private long _sys_EntityTypeState_Id;

        [DataMember]
        public virtual long sys_EntityTypeState_Id
        {
            get { return _sys_EntityTypeState_Id; }
            // Goes through SetPropertyValue so the change can be vetoed, announced and revalidated
            // like any other tracked property.
            set { this.SetPropertyValue<Int64>("sys_EntityTypeState_Id", ref _sys_EntityTypeState_Id, value); }
        }





        /// <summary>
        /// Sets a public property by name through reflection and ignores a missing or read-only
        /// property. silent true turns ManualTracking off for the write, which skips the read-only
        /// list, the cancel event and PropertyChanged but not revalidation. The finally block
        /// leaves ManualTracking on afterwards, even if it was off before the call.
        /// </summary>
        public void SetPropertyValue(string propertyName, Object Value, bool silent = false)
        {
            PropertyInfo property = GetProperty(propertyName);
            this.ManualTracking = !silent;
            try
            {
                if (property != null && property.CanWrite)
                {
                    property.SetValue(this, Value, null);
                }
            }
            finally
            {
                this.ManualTracking = true;
            }
        }

        /// <summary>
        /// Values that are equal under object.Equals do nothing. Otherwise OnPropertyChanging may
        /// refuse the change, leaving the field as it was, and only an accepted value is written
        /// and followed by OnPropertyChanged.
        /// </summary>
        public void SetPropertyValue<PropertyType>(string propertyName, ref PropertyType prop, PropertyType newValue)
        {
            if (!object.Equals(prop, newValue))
            {
                var x = OnPropertyChanging(propertyName, prop, newValue);
                if (x == true)
                {
                    prop = newValue;
                    OnPropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Looks up a public property on the runtime type and returns null when none exists.
        /// </summary>
        public PropertyInfo GetProperty(string propertyName)
        {
            return this.GetType().GetProperty(propertyName);
        }

        /// <summary>
        /// Passed to the PropertyLoader by CreateDetailDataSource; it is true only during
        /// ReloadRelation.
        /// </summary>
        private bool refreshCollection = false;
        /// <summary>
        /// Drops the cached collection for relationName, then reads the property again with
        /// refreshCollection set so the data source can load it afresh. On failure the old
        /// collection is restored and read once more, and the exception is rethrown; the flag is
        /// cleared in every case. Names that are not cached do nothing.
        /// </summary>
        public void ReloadRelation(string relationName)
        {
            if (DetailProps.ContainsKey(relationName))
            {
                var loadedEntity = DetailProps[relationName];
                DetailProps.Remove(relationName);
                refreshCollection = true;
                try
                {
                    FetchRelation(relationName);
                }
                catch (Exception)
                {
                    DetailProps.Add(relationName, loadedEntity);
                    FetchRelation(relationName);
                    throw;
                }
                finally { refreshCollection = false; }
            }
        }



        /// <summary>
        /// Reads the property only to run its getter; for an unknown name GetProperty returns null
        /// and the call throws NullReferenceException.
        /// </summary>
        private void FetchRelation(string relationName)
        {
            var re = this.GetType().GetProperty(relationName).GetValue(this, null);


        }

        /// <summary>
        /// Throws NullReferenceException when no public property has this name.
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            PropertyInfo property = GetProperty(propertyName);
            object value = property.GetValue(this, null);
            return value;
        }

        /// <summary>
        /// The base version returns null; subclasses that support cloning override it.
        /// </summary>
        public virtual object Clone()
        {
            return null;
        }

        #region EntityKeyMembers

        /// <summary>
        /// Identity value that EqualWith compares.
        /// </summary>
        public abstract long Key { get; set; }

        #endregion

        #region INotifyPropertyChanging Members

        private PropertyChangingEventHandler _ev;

        /// <summary>
        /// Handlers registered through INotifyPropertyChanging go to _ev, which is separate from
        /// the public cancellable PropertyChanging event that OnPropertyChanging raises.
        /// </summary>
        event PropertyChangingEventHandler INotifyPropertyChanging.PropertyChanging
        {
            add
            {
                _ev += value;
            }
            remove
            {
                _ev -= value;
            }
        }

        /// <summary>
        /// True when Collection implements IDataSource; decides whether details are loaded from the
        /// data source or kept in local FixupCollections.
        /// </summary>
        public bool DataSourceEntity
        {
            get
            {
                return (this.Collection is IDataSource);
            }
        }

        #endregion

        public virtual long ParentKey { get; set; }

        /// <summary>
        /// Asks the data source for the property's original value; an entity outside a data source
        /// gets an InvalidOperationException.
        /// </summary>
        public T GetOriginalPropertyValue<T>(string propertyName)
        {
            if ((this.Collection is IDataSource) == false)
                throw new InvalidOperationException("this entity is not in datasource");
            return ((IDataSource)this.Collection).GetOriginalPropertyValue<T>(this, propertyName);
        }

        /// <summary>
        /// Controls the read-only check, the cancel event and PropertyChanged. It starts false and
        /// is set back to true after each SetPropertyValue(string, ...) call.
        /// </summary>
        public bool ManualTracking
        {
            get
            {
                return _manualTracking;
            }
            set
            {
                _manualTracking = value;
            }
        }

        private bool _manualTracking = false;
    }
}
