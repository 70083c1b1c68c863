/*
 * Base for serializable data transfer objects that carry an entity key, an EntityState, an old
 * copy and a list of changed properties, and that report validation errors through IDataErrorInfo.
 * A single dictionary, _validationErrorList, holds all errors. SetExternalErrors and
 * AddExternalError fill it from outside, Validate recreates it, and v_Validated fills it from the
 * validator's events. HasError, Error and the indexer read it for binding. The dictionary is
 * created lazily, so every reader treats null as no errors. The sys_EntityTypeState_Id setter also
 * pushes changes into an attached BindableEntity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Common;
using EnterpriseFramework.BaseArchitect.DDD.Common.BaseEntity;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Entity.Synchronization;
using EnterpriseFramework.Validation;
using EnterpriseFramework.Validation.Engine;
using Common.ValidationNotification;

namespace Common.DTO
{
    /// <summary>
    /// The KnownType attributes let the data-contract serializer recognize ErrorNotification and
    /// WarningNotification instances when they appear in this object's graph.
    /// </summary>
    [Serializable]
    [KnownType(typeof(ErrorNotification))]
    [KnownType(typeof(WarningNotification))]
    public abstract class BaseDTO : ICloneable, IDataErrorInfo, IEntityKey
    {
        /// <summary>
        /// Not serialized and hidden from property grids. When it is set it must be a
        /// BindableEntity, because the sys_EntityTypeState_Id setter casts it to that type.
        /// </summary>
        [NonSerialized]
        [Browsable(false)]
        public object BindableEntity;

        private EntityState _state;

        [Browsable(false)]
        public abstract long Key { get; set; }

        /// <summary>
        /// The base returns an empty string; derived DTOs can override it.
        /// </summary>
        public virtual string EntityTypeParentRelationCondition()
        {
            return "";
        }

        [Browsable(false)]
        [DataMember]
        [PropertyChangeTrack]
        public EntityState State
        {
            get { return _state; }
            set { _state = value; }
        }

        [DataMember]
        [PropertyChangeTrack]
        public virtual long sys_EntityTypeState_Id
        {
            get { return _sys_EntityTypeState_Id; }
            set
            {
                // The change is forwarded to the bound entity only when one is attached and the
                // value differs from the stored one. Forwarding happens before the field is
                // overwritten, so the comparison still sees the old value.
                if (BindableEntity != null && _sys_EntityTypeState_Id != value)
                    ((BindableEntity) BindableEntity).SetPropertyValue("sys_EntityTypeState_Id", value);
                _sys_EntityTypeState_Id = value;
            }
        }

        [DataMember]
        public virtual string Description { get; set; }


        [Browsable(false)]
        public string KeyName
        {
            get
            {
                // An empty keyName means no key property has been found yet. Once a property with
                // EntityKeyAttribute is found, its name is cached. If none exists, the reflection
                // scan repeats on every read and the result stays empty.
                if (keyName == "")
                {
                    // Attributes are searched with inheritance. When several properties carry the
                    // attribute, the first one returned by GetProperties wins.
                    PropertyInfo keyProperty = GetType().GetProperties()
                                                                 .Where(
                                                                     p =>
                                                                     p.GetCustomAttributes(
                                                                         typeof (EntityKeyAttribute), true).Count() > 0)
                                                                 .FirstOrDefault();
                    if (keyProperty != null) keyName = keyProperty.Name;
                }
                return keyName;
            }
        }

        #region ICloneable Members

        /// <summary>
        /// The base returns null; derived types override it to produce copies.
        /// </summary>
        public virtual Object Clone()
        {
            return null;
        }

        #endregion

        [Browsable(false)]
        [DataMember]
        public List<string> PropertyChangeList { get; set; }

        /// <summary>
        /// Stores the given dictionary itself rather than a copy, so later edits by the caller
        /// change this DTO's errors. A null argument becomes an empty dictionary.
        /// </summary>
        public void SetExternalErrors(Dictionary<string, string> errors)
        {
            if (errors == null) errors = new Dictionary<string, string>();
            _validationErrorList = errors;
        }

        public Dictionary<string, string> GetExternalErrors()
        {
            // Returns the live dictionary when one exists. Otherwise it returns a new empty one
            // that is not stored, so adding to it does not affect the DTO.
            if (_validationErrorList != null) return _validationErrorList;
            else
                return new Dictionary<string, string>();
        }

        [Browsable(false)]
        [DataMember]
        public BaseDTO OldEntity { get; set; }


        private long _sys_EntityTypeState_Id = 0;
        private string keyName = "";

        [Browsable(false)]
        [DataMember]
        private Dictionary<string, string> _validationErrorList = null;

        #region IDataErrorInfo Members

        public BaseDTO()
        {
        }

        /// <summary>
        /// Empties the existing dictionary in place instead of replacing it, so a reference
        /// obtained earlier from GetExternalErrors sees the cleared state.
        /// </summary>
        public void ClearExternalError()
        {
            if (_validationErrorList != null)
                _validationErrorList.Clear();
        }

        /// <summary>
        /// Only the first error per column is kept and later errors for the same key are dropped,
        /// whereas v_Validated appends them.
        /// </summary>
        public void AddExternalError(string columnKey, string error)
        {
            if (_validationErrorList == null)
                _validationErrorList = new Dictionary<string, string>();

            if (!_validationErrorList.ContainsKey(columnKey))
            {
               
                _validationErrorList.Add(columnKey, error);
            }
        }

        /// <summary>
        /// DTO must be a BaseDTO or the cast throws InvalidCastException. The error list is
        /// replaced before the state check, so a Deleted or Unchanged DTO returns true with no
        /// errors even if errors were set earlier. Other states run the attribute validator, whose
        /// Validated events fill this instance's list through v_Validated, even when DTO is a
        /// different object. Creating a new validator on each call keeps handlers from piling up.
        /// </summary>
        public bool Validate(object DTO)
        {
            var v = new ObjectAttributeValidator();
            _validationErrorList = new Dictionary<string, string>();
            v.Validated += v_Validated;
            if (((BaseDTO) DTO).State == EntityState.Deleted || ((BaseDTO) DTO).State == EntityState.Unchanged)
                return true;
            var isValid = v.Validate(DTO);
            return isValid;
        }

        /// <summary>
        /// Runs for each validated part. When the part's validation failed, each failed log entry's
        /// ErrorCode picks a message template. The part's caption from DescriptionHelper is
        /// formatted into it, plus the rule's bounds for the range codes.
        /// </summary>
        private void v_Validated(object sender, ValidationEventArgs e)
        {
            var msg = string.Empty;
            if (!e.Validation.Result)
                foreach (RuleExecutionResult r in e.Validation.Logs)
                {
                    if (!r.Result)
                    {
                        switch (r.Identifier.ErrorCode)
                        {
                            case 100:
                            case 101:
                                msg = string.Format("اطلاعات  ستون   ({0})  نمي تواند خالي باشد.",
                                                    DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name));
                                break;
                            case 102:
                                msg = string.Format("اطلاعات  ستون   ({0})  بايد برابر {1} باشد.",
                                                    DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name),
                                                    e.ValidatedPart.Value);
                                break;
                            case 103:
                                msg = string.Format(
                                    "طول  اطلاعات  ستون   ({0}) بايد  بزرگتر مساوي  {1} و  كوچكتر مساوي {2} باشد.",
                                    DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name), r.Identifier.Minimum,
                                    r.Identifier.Maximum);
                                break;
                            case 104:
                                // orEqualLower chooses between two templates, one for an inclusive
                                // bound and one for a strict bound.
                                if (r.Identifier.orEqualLower)
                                    msg = string.Format("اطلاعات  ستون   ({0}) بايد   كوچكتر  مساوي {1} باشد.",
                                                        DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name),
                                                        r.Identifier.Minimum, r.Identifier.Maximum);
                                else
                                    msg = string.Format("اطلاعات  ستون   ({0}) بايد   كوچكتر  از {1} باشد.",
                                                        DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name),
                                                        r.Identifier.Minimum, r.Identifier.Maximum);
                                break;
                            case 105:
                                if (r.Identifier.orEqualUper)
                                    msg = string.Format("اطلاعات  ستون   ({0}) بايد  بزرگتر  مساوي \u200D{1} باشد.",
                                                        DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name),
                                                        r.Identifier.Minimum, r.Identifier.Maximum);
                                else
                                    msg = string.Format("اطلاعات  ستون   ({0}) بايد  بزرگتر \u200D از {1} باشد.",
                                                        DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name),
                                                        r.Identifier.Minimum, r.Identifier.Maximum);
                                break;
                            case 106:
                                // The four ifs cover every combination of orEqualUper and
                                // orEqualLower, so exactly one template is chosen.
                                if (r.Identifier.orEqualUper && r.Identifier.orEqualLower)
                                    msg =
                                        string.Format(
                                            "اطلاعات  ستون   ({0}) بايد  بزرگتر مساوي  \u200D{1} و  كوچكتر مساوي  {2} باشد.",
                                            DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name),
                                            r.Identifier.GreaterThan, r.Identifier.smallerthan);


                                if (!r.Identifier.orEqualUper && r.Identifier.orEqualLower)
                                    msg =
                                        string.Format(
                                            "اطلاعات  ستون   ({0}) بايد  بزرگتر از \u200D{1} و كوچكتر مساوي  {2} باشد.",
                                            DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name),
                                            r.Identifier.Minimum, r.Identifier.smallerthan);

                                if (r.Identifier.orEqualUper && !r.Identifier.orEqualLower)
                                    msg =
                                        string.Format(
                                            "اطلاعات  ستون   ({0}) بايد  بزرگتر مساوي  \u200D{1} و  كوچكتر  از {2} باشد.",
                                            DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name),
                                            r.Identifier.Minimum, r.Identifier.smallerthan);


                                if (!r.Identifier.orEqualUper && !r.Identifier.orEqualLower)
                                    msg =
                                        string.Format(
                                            "اطلاعات  ستون   ({0}) بايد  بزرگتر \u200D از {1} و كوچكتر  از {2} باشد.",
                                            DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name),
                                            r.Identifier.Minimum, r.Identifier.smallerthan);
                                break;
                            case 107:
                                msg =
                                    string.Format("اطلاعات  ستون   ({0}) بايد با فرمت (.<User>@<Host>) باشد.",
                                                  DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name));
                                break;
                            case 110:
                                msg = string.Format("اطلاعات  ستون   ({0}) تکميل نيست.",
                                                    DescriptionHelper.Instance.GetCaption(e.ValidatedPart.Name));
                                break;
                        }

                        // Only codes 100 through 110 are stored. A second failure for the same
                        // column is appended after a backslash, so two failed rules on Name give
                        // "m1\m2".
                        if (!r.Result && r.Identifier.ErrorCode >= 100 && r.Identifier.ErrorCode <= 110)
                        {
                            if (_validationErrorList.ContainsKey(e.ValidatedPart.Name))
                                _validationErrorList[e.ValidatedPart.Name] += "\\" + msg;
                            else
                                _validationErrorList.Add(e.ValidatedPart.Name, msg);
                        }
                    }
                }
        }

        [Browsable(false)]
        public bool HasError
        {
            // True when any column has an entry, whether it came from Validate or from the
            // external error methods.
            get { return _validationErrorList != null && _validationErrorList.Any(); }
        }

        [Browsable(false)]
        [PropertyChangeTrack]
        public string Error
        {
            get
            {
                // Joins every column's message with "/" in dictionary order; for example, entries
                // A = "x" and B = "y" give "x/y". When there is no dictionary, the result is an
                // empty string.
                if (_validationErrorList != null)
                {
                    var builder = new StringBuilder();
                    foreach (string item in _validationErrorList.Values)
                        if (builder.Length > 0)
                            builder.Append("/" + item);
                        else
                            builder.Append(item);
                    return builder.ToString();
                }
                else
                    return string.Empty;
            }
        }

        public string this[string columnName]
        {
            get
            {
                // Per-column lookup read by IDataErrorInfo bindings. An unknown column, an empty
                // list or no list all yield an empty string, which means no error.
                if (_validationErrorList != null && _validationErrorList.Count > 0)
                {
                    if (_validationErrorList.ContainsKey(columnName))
                        return _validationErrorList[columnName];
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        #endregion
    }
}
