/*
 * Maps five tables of the Rendanix_ERPModel conceptual model onto Entity Framework EntityObject
 * classes, and adds SearchSpec, a small holder for one filter string. Each scalar property keeps
 * its value in a private backing field. Every write is wrapped in ReportPropertyChanging,
 * StructuralObject.SetValidValue and ReportPropertyChanged, so an ObjectContext that tracks the
 * object records the edit, and non-nullable string columns refuse null. Static Create methods
 * build an instance with only the non-nullable columns filled in. ctl_SystemAppSetting and
 * ctl_UserAppSetting are linked one-to-many through the relationship
 * FK_ctl_UserAppSetting_ctl_SystemAppSetting1, which the RelationshipManager reaches from both
 * ends.
 */
using System; 
using System.ComponentModel; 
using System.ServiceModel; 
using System.Runtime.Serialization; 
using System.Security.Principal; 
using System.Transactions; 
using System.Xml; 
using WcfUtils; 
using EnterpriseFramework.Entity.Common; 
using EnterpriseFramework.Entity.Common.Base; 
using EnterpriseFramework.Validation; 
using log4net; 
using log4net.Config; 
using log4net.Util.TypeConverters; 
using EnterpriseFramework.Entity.SmartCommon;
namespace Common 
{
    /// <summary>
    /// Entity for the ctl_ShortKey table, keyed by ctl_ShortKey_Id. Its six non-nullable columns
    /// are exactly the six arguments of Createctl_ShortKey; the rest accept null. DataContract with
    /// IsReference=true makes WCF serialize shared instances once and refer to them afterwards.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_ShortKey")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class ctl_ShortKey : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new ctl_ShortKey object.
        /// </summary>
        /// <param name="ctl_ShortKey_Id">Initial value of the ctl_ShortKey_Id property.</param>
        /// <param name="org_Person_Id">Initial value of the org_Person_Id property.</param>
        /// <param name="ctl_ShortKey_KeyData">Initial value of the ctl_ShortKey_KeyData property.</param>
        /// <param name="ct_ShortKey_ClassType">Initial value of the ct_ShortKey_ClassType property.</param>
        /// <param name="ctl_ShortKey_ControlName">Initial value of the ctl_ShortKey_ControlName property.</param>
        /// <param name="ctl_ShortKey_ActionType">Initial value of the ctl_ShortKey_ActionType property.</param>
        public static ctl_ShortKey Createctl_ShortKey(long ctl_ShortKey_Id, long org_Person_Id, int ctl_ShortKey_KeyData, string ct_ShortKey_ClassType, string ctl_ShortKey_ControlName, int ctl_ShortKey_ActionType)
        {
            // Values go through the public setters rather than straight into the fields, so each
            // passes SetValidValue. Because ct_ShortKey_ClassType and ctl_ShortKey_ControlName are
            // non-nullable strings, a call such as Createctl_ShortKey(1, 7, 65, null, "x", 0) is
            // rejected on the ClassType assignment, before the object is returned. Description,
            // ValueType, Value, Absolute and RowVersion are not set and stay null.
            ctl_ShortKey ctl_ShortKey = new ctl_ShortKey();
            ctl_ShortKey.ctl_ShortKey_Id = ctl_ShortKey_Id;
            ctl_ShortKey.org_Person_Id = org_Person_Id;
            ctl_ShortKey.ctl_ShortKey_KeyData = ctl_ShortKey_KeyData;
            ctl_ShortKey.ct_ShortKey_ClassType = ct_ShortKey_ClassType;
            ctl_ShortKey.ctl_ShortKey_ControlName = ctl_ShortKey_ControlName;
            ctl_ShortKey.ctl_ShortKey_ActionType = ctl_ShortKey_ActionType;
            return ctl_ShortKey;
        }
        #region Primitive Properties
        /// <summary>
        /// Entity key. Unlike the non-key setters, this one reports a change only when the value
        /// differs. Reassigning the same id to a tracked object therefore raises no notifications.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ctl_ShortKey_Id
        {
            get
            {
                return _ctl_ShortKey_Id;
            }
            set
            {
                if (_ctl_ShortKey_Id != value)
                {
                    // Changing is reported before the field is written so the change tracker can
                    // still see the old value. Changed follows once the new value is stored;
                    // reversing the order would hand the tracker the new value as the original.
                    ReportPropertyChanging("ctl_ShortKey_Id");
                    _ctl_ShortKey_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctl_ShortKey_Id");
                }
            }
        }
        private long _ctl_ShortKey_Id;
    
        /// <summary>
        /// Non-nullable long. This setter has no equality guard, so assigning the value it already
        /// holds still raises both notifications.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long org_Person_Id
        {
            get
            {
                return _org_Person_Id;
            }
            set
            {
                ReportPropertyChanging("org_Person_Id");
                _org_Person_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("org_Person_Id");
            }
        }
        private long _org_Person_Id;
    
        /// <summary>
        /// Non-nullable int. An object made with new instead of Createctl_ShortKey holds 0 here
        /// until it is assigned.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ctl_ShortKey_KeyData
        {
            get
            {
                return _ctl_ShortKey_KeyData;
            }
            set
            {
                ReportPropertyChanging("ctl_ShortKey_KeyData");
                _ctl_ShortKey_KeyData = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_ShortKey_KeyData");
            }
        }
        private int _ctl_ShortKey_KeyData;
    
        /// <summary>
        /// Non-nullable string. Passing false to SetValidValue makes a null assignment fail. A
        /// fresh object from new still holds null in the field, because only assignment is checked.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ct_ShortKey_ClassType
        {
            get
            {
                return _ct_ShortKey_ClassType;
            }
            set
            {
                ReportPropertyChanging("ct_ShortKey_ClassType");
                _ct_ShortKey_ClassType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ct_ShortKey_ClassType");
            }
        }
        private string _ct_ShortKey_ClassType;
    
        /// <summary>
        /// Same non-null rule as ct_ShortKey_ClassType, enforced by the false flag passed to
        /// SetValidValue.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_ShortKey_ControlName
        {
            get
            {
                return _ctl_ShortKey_ControlName;
            }
            set
            {
                ReportPropertyChanging("ctl_ShortKey_ControlName");
                _ctl_ShortKey_ControlName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_ShortKey_ControlName");
            }
        }
        private string _ctl_ShortKey_ControlName;
    
        /// <summary>
        /// Nullable string. SetValidValue is called with true, so null is stored as given.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_ShortKey_Description
        {
            get
            {
                return _ctl_ShortKey_Description;
            }
            set
            {
                ReportPropertyChanging("ctl_ShortKey_Description");
                _ctl_ShortKey_Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_ShortKey_Description");
            }
        }
        private string _ctl_ShortKey_Description;
    
        /// <summary>
        /// Non-nullable int that the factory requires. It is written the same way as KeyData.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ctl_ShortKey_ActionType
        {
            get
            {
                return _ctl_ShortKey_ActionType;
            }
            set
            {
                ReportPropertyChanging("ctl_ShortKey_ActionType");
                _ctl_ShortKey_ActionType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_ShortKey_ActionType");
            }
        }
        private int _ctl_ShortKey_ActionType;
    
        /// <summary>
        /// Nullable&lt;int&gt;, so null is a legal value and remains the value until assigned.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> ctl_ShortKey_ValueType
        {
            get
            {
                return _ctl_ShortKey_ValueType;
            }
            set
            {
                ReportPropertyChanging("ctl_ShortKey_ValueType");
                _ctl_ShortKey_ValueType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_ShortKey_ValueType");
            }
        }
        private global::System.Nullable<int> _ctl_ShortKey_ValueType;
    
        /// <summary>
        /// Nullable string stored as text. Nothing in this class parses it or checks it against
        /// ctl_ShortKey_ValueType.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_ShortKey_Value
        {
            get
            {
                return _ctl_ShortKey_Value;
            }
            set
            {
                ReportPropertyChanging("ctl_ShortKey_Value");
                _ctl_ShortKey_Value = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_ShortKey_Value");
            }
        }
        private string _ctl_ShortKey_Value;
    
        /// <summary>
        /// Nullable&lt;bool&gt;, so the column has three states: true, false and null.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<bool> ctl_ShortKey_Absolute
        {
            get
            {
                return _ctl_ShortKey_Absolute;
            }
            set
            {
                ReportPropertyChanging("ctl_ShortKey_Absolute");
                _ctl_ShortKey_Absolute = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_ShortKey_Absolute");
            }
        }
        private global::System.Nullable<bool> _ctl_ShortKey_Absolute;
    
        /// <summary>
        /// Nullable int written like any other scalar column. Nothing in this class sets it
        /// automatically.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> ctl_ShortKey_RowVersion
        {
            get
            {
                return _ctl_ShortKey_RowVersion;
            }
            set
            {
                ReportPropertyChanging("ctl_ShortKey_RowVersion");
                _ctl_ShortKey_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_ShortKey_RowVersion");
            }
        }
        private global::System.Nullable<int> _ctl_ShortKey_RowVersion;

        #endregion
    
    }
    
    /// <summary>
    /// Entity for ctl_SystemAppSetting, the single end of its relationship with ctl_UserAppSetting.
    /// Only the key is required; every other scalar is a nullable string or Nullable&lt;int&gt;.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_SystemAppSetting")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class ctl_SystemAppSetting : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new ctl_SystemAppSetting object.
        /// </summary>
        /// <param name="ctl_SystemAppSetting_Id">Initial value of the ctl_SystemAppSetting_Id property.</param>
        public static ctl_SystemAppSetting Createctl_SystemAppSetting(long ctl_SystemAppSetting_Id)
        {
            // Sets only the key, so Name, Value, SystemName, Type, RowVersion, PossibleValues and
            // Description all start as null.
            ctl_SystemAppSetting ctl_SystemAppSetting = new ctl_SystemAppSetting();
            ctl_SystemAppSetting.ctl_SystemAppSetting_Id = ctl_SystemAppSetting_Id;
            return ctl_SystemAppSetting;
        }
        #region Primitive Properties
        /// <summary>
        /// Key property. As with the other keys in this file, the setter does nothing when the
        /// value is unchanged.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ctl_SystemAppSetting_Id
        {
            get
            {
                return _ctl_SystemAppSetting_Id;
            }
            set
            {
                if (_ctl_SystemAppSetting_Id != value)
                {
                    ReportPropertyChanging("ctl_SystemAppSetting_Id");
                    _ctl_SystemAppSetting_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctl_SystemAppSetting_Id");
                }
            }
        }
        private long _ctl_SystemAppSetting_Id;
    
        /// <summary>
        /// Nullable string. Null is stored without complaint because SetValidValue receives true.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_SystemAppSetting_Name
        {
            get
            {
                return _ctl_SystemAppSetting_Name;
            }
            set
            {
                ReportPropertyChanging("ctl_SystemAppSetting_Name");
                _ctl_SystemAppSetting_Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_SystemAppSetting_Name");
            }
        }
        private string _ctl_SystemAppSetting_Name;
    
        /// <summary>
        /// The setting's value is kept as a string whatever its kind. Nothing here converts it, or
        /// checks it against ctl_SystemAppSetting_Type or ctl_SystemAppSetting_PossibleValues.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_SystemAppSetting_Value
        {
            get
            {
                return _ctl_SystemAppSetting_Value;
            }
            set
            {
                ReportPropertyChanging("ctl_SystemAppSetting_Value");
                _ctl_SystemAppSetting_Value = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_SystemAppSetting_Value");
            }
        }
        private string _ctl_SystemAppSetting_Value;
    
        /// <summary>
        /// Nullable string, written with the same notify-then-store sequence as the other columns.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_SystemAppSetting_SystemName
        {
            get
            {
                return _ctl_SystemAppSetting_SystemName;
            }
            set
            {
                ReportPropertyChanging("ctl_SystemAppSetting_SystemName");
                _ctl_SystemAppSetting_SystemName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_SystemAppSetting_SystemName");
            }
        }
        private string _ctl_SystemAppSetting_SystemName;
    
        /// <summary>
        /// Nullable string. This class does no interpretation of it.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_SystemAppSetting_Type
        {
            get
            {
                return _ctl_SystemAppSetting_Type;
            }
            set
            {
                ReportPropertyChanging("ctl_SystemAppSetting_Type");
                _ctl_SystemAppSetting_Type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_SystemAppSetting_Type");
            }
        }
        private string _ctl_SystemAppSetting_Type;
    
        /// <summary>
        /// Nullable int updated like any ordinary column.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> ctl_SystemAppSetting_RowVersion
        {
            get
            {
                return _ctl_SystemAppSetting_RowVersion;
            }
            set
            {
                ReportPropertyChanging("ctl_SystemAppSetting_RowVersion");
                _ctl_SystemAppSetting_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_SystemAppSetting_RowVersion");
            }
        }
        private global::System.Nullable<int> _ctl_SystemAppSetting_RowVersion;
    
        /// <summary>
        /// Nullable string. No parsing or format is imposed here, so any text, including null, is
        /// accepted.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_SystemAppSetting_PossibleValues
        {
            get
            {
                return _ctl_SystemAppSetting_PossibleValues;
            }
            set
            {
                ReportPropertyChanging("ctl_SystemAppSetting_PossibleValues");
                _ctl_SystemAppSetting_PossibleValues = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_SystemAppSetting_PossibleValues");
            }
        }
        private string _ctl_SystemAppSetting_PossibleValues;
    
        /// <summary>
        /// Nullable string free of any length or content check in this class.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_SystemAppSetting_Description
        {
            get
            {
                return _ctl_SystemAppSetting_Description;
            }
            set
            {
                ReportPropertyChanging("ctl_SystemAppSetting_Description");
                _ctl_SystemAppSetting_Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_SystemAppSetting_Description");
            }
        }
        private string _ctl_SystemAppSetting_Description;

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// Collection of the ctl_UserAppSetting rows on the many side of
        /// FK_ctl_UserAppSetting_ctl_SystemAppSetting1. This property and
        /// ctl_UserAppSetting.ctl_SystemAppSetting must name the same relationship string with
        /// opposite role names; if one is renamed without the other and the model, the
        /// RelationshipManager will no longer find the relationship. XmlIgnore and SoapIgnore keep
        /// the collection out of XML and SOAP serialization, while DataMember keeps it in data
        /// contract serialization.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_UserAppSetting_ctl_SystemAppSetting1", "ctl_UserAppSetting")]
        public global::System.Data.Objects.DataClasses.EntityCollection<ctl_UserAppSetting> ctl_UserAppSetting
        {
            get
            {
                // The getter asks the RelationshipManager on each call instead of keeping its own
                // field. Adding or removing children therefore goes through the returned
                // EntityCollection, not through a replaced one.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ctl_UserAppSetting>("Rendanix_ERPModel.FK_ctl_UserAppSetting_ctl_SystemAppSetting1", "ctl_UserAppSetting");
            }
            set
            {
                // Assigning null is silently ignored and leaves the current collection in place. A
                // non-null collection is passed to InitializeRelatedCollection, which attaches an
                // externally built collection such as one produced by deserialization.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ctl_UserAppSetting>("Rendanix_ERPModel.FK_ctl_UserAppSetting_ctl_SystemAppSetting1", "ctl_UserAppSetting", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// Entity for ctl_UserAppSetting. It requires its key plus two longs, ctl_SystemAppSetting_Id
    /// and gnr_Person_Id, and reaches its parent ctl_SystemAppSetting through the navigation
    /// properties below.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_UserAppSetting")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class ctl_UserAppSetting : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new ctl_UserAppSetting object.
        /// </summary>
        /// <param name="ctl_UserAppSetting_Id">Initial value of the ctl_UserAppSetting_Id property.</param>
        /// <param name="ctl_SystemAppSetting_Id">Initial value of the ctl_SystemAppSetting_Id property.</param>
        /// <param name="gnr_Person_Id">Initial value of the gnr_Person_Id property.</param>
        public static ctl_UserAppSetting Createctl_UserAppSetting(long ctl_UserAppSetting_Id, long ctl_SystemAppSetting_Id, long gnr_Person_Id)
        {
            // Sets the key and both required ids. The ctl_SystemAppSetting navigation property is
            // not touched here, so it holds nothing until a context fills it or a caller assigns
            // it.
            ctl_UserAppSetting ctl_UserAppSetting = new ctl_UserAppSetting();
            ctl_UserAppSetting.ctl_UserAppSetting_Id = ctl_UserAppSetting_Id;
            ctl_UserAppSetting.ctl_SystemAppSetting_Id = ctl_SystemAppSetting_Id;
            ctl_UserAppSetting.gnr_Person_Id = gnr_Person_Id;
            return ctl_UserAppSetting;
        }
        #region Primitive Properties
        /// <summary>
        /// Key property with the same equality guard as the other entity keys.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ctl_UserAppSetting_Id
        {
            get
            {
                return _ctl_UserAppSetting_Id;
            }
            set
            {
                if (_ctl_UserAppSetting_Id != value)
                {
                    ReportPropertyChanging("ctl_UserAppSetting_Id");
                    _ctl_UserAppSetting_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctl_UserAppSetting_Id");
                }
            }
        }
        private long _ctl_UserAppSetting_Id;
    
        /// <summary>
        /// Scalar id of the related system setting, kept separately from the ctl_SystemAppSetting
        /// navigation property. Nothing in this class copies one into the other.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ctl_SystemAppSetting_Id
        {
            get
            {
                return _ctl_SystemAppSetting_Id;
            }
            set
            {
                ReportPropertyChanging("ctl_SystemAppSetting_Id");
                _ctl_SystemAppSetting_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_SystemAppSetting_Id");
            }
        }
        private long _ctl_SystemAppSetting_Id;
    
        /// <summary>
        /// Non-nullable long required by Createctl_UserAppSetting. Its setter notifies on every
        /// assignment.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long gnr_Person_Id
        {
            get
            {
                return _gnr_Person_Id;
            }
            set
            {
                ReportPropertyChanging("gnr_Person_Id");
                _gnr_Person_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gnr_Person_Id");
            }
        }
        private long _gnr_Person_Id;
    
        /// <summary>
        /// Nullable string. It is not linked in code to ctl_SystemAppSetting_Name on the parent.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_UserAppSetting_Name
        {
            get
            {
                return _ctl_UserAppSetting_Name;
            }
            set
            {
                ReportPropertyChanging("ctl_UserAppSetting_Name");
                _ctl_UserAppSetting_Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_UserAppSetting_Name");
            }
        }
        private string _ctl_UserAppSetting_Name;
    
        /// <summary>
        /// Nullable string holding this row's own value. Nothing here falls back to the parent's
        /// ctl_SystemAppSetting_Value when it is null.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_UserAppSetting_Value
        {
            get
            {
                return _ctl_UserAppSetting_Value;
            }
            set
            {
                ReportPropertyChanging("ctl_UserAppSetting_Value");
                _ctl_UserAppSetting_Value = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_UserAppSetting_Value");
            }
        }
        private string _ctl_UserAppSetting_Value;
    
        /// <summary>
        /// Nullable int written like every other non-key column.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> ctl_UserAppSetting_RowVersion
        {
            get
            {
                return _ctl_UserAppSetting_RowVersion;
            }
            set
            {
                ReportPropertyChanging("ctl_UserAppSetting_RowVersion");
                _ctl_UserAppSetting_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_UserAppSetting_RowVersion");
            }
        }
        private global::System.Nullable<int> _ctl_UserAppSetting_RowVersion;

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// Reads and writes the Value of the EntityReference for the relationship whose other end
        /// is ctl_SystemAppSetting.ctl_UserAppSetting. Its setter passes null straight through,
        /// which clears the reference, whereas null is ignored by the collection setter on the
        /// other end.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_UserAppSetting_ctl_SystemAppSetting1", "ctl_SystemAppSetting")]
        public ctl_SystemAppSetting ctl_SystemAppSetting
        {
            get
            {
                // Each read fetches the reference from the RelationshipManager and returns the
                // entity it currently points at.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_SystemAppSetting>("Rendanix_ERPModel.FK_ctl_UserAppSetting_ctl_SystemAppSetting1", "ctl_SystemAppSetting").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_SystemAppSetting>("Rendanix_ERPModel.FK_ctl_UserAppSetting_ctl_SystemAppSetting1", "ctl_SystemAppSetting").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, for operations on the reference rather than on the
        /// entity. Browsable(false) hides it from designer property grids. Its setter ignores null
        /// and passes anything else to InitializeRelatedReference.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ctl_SystemAppSetting> ctl_SystemAppSettingReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_SystemAppSetting>("Rendanix_ERPModel.FK_ctl_UserAppSetting_ctl_SystemAppSetting1", "ctl_SystemAppSetting");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ctl_SystemAppSetting>("Rendanix_ERPModel.FK_ctl_UserAppSetting_ctl_SystemAppSetting1", "ctl_SystemAppSetting", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// Entity for the sysdiagrams table. Its key is diagram_id, not name, even though name is the
    /// factory's first argument. name and principal_id are required; version and definition are
    /// optional.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="sysdiagrams")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class sysdiagrams : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new sysdiagrams object.
        /// </summary>
        /// <param name="name">Initial value of the name property.</param>
        /// <param name="principal_id">Initial value of the principal_id property.</param>
        /// <param name="diagram_id">Initial value of the diagram_id property.</param>
        public static sysdiagrams Createsysdiagrams(string name, int principal_id, int diagram_id)
        {
            // name is assigned first. A null name is therefore rejected by its non-nullable setter
            // before principal_id or the key are set.
            sysdiagrams sysdiagrams = new sysdiagrams();
            sysdiagrams.name = name;
            sysdiagrams.principal_id = principal_id;
            sysdiagrams.diagram_id = diagram_id;
            return sysdiagrams;
        }
        #region Primitive Properties
        /// <summary>
        /// Non-nullable string that is not part of the key, so two objects may share a name and
        /// still differ by diagram_id.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                ReportPropertyChanging("name");
                _name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("name");
            }
        }
        private string _name;
    
        /// <summary>
        /// Non-nullable int that notifies on every assignment.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int principal_id
        {
            get
            {
                return _principal_id;
            }
            set
            {
                ReportPropertyChanging("principal_id");
                _principal_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("principal_id");
            }
        }
        private int _principal_id;
    
        /// <summary>
        /// Entity key. Its setter only notifies when the value really changes.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int diagram_id
        {
            get
            {
                return _diagram_id;
            }
            set
            {
                if (_diagram_id != value)
                {
                    ReportPropertyChanging("diagram_id");
                    _diagram_id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("diagram_id");
                }
            }
        }
        private int _diagram_id;
    
        /// <summary>
        /// Nullable&lt;int&gt;, with null as its initial value.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<int> version
        {
            get
            {
                return _version;
            }
            set
            {
                ReportPropertyChanging("version");
                _version = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("version");
            }
        }
        private global::System.Nullable<int> _version;
    
        /// <summary>
        /// Nullable byte array. Its getter passes the field through StructuralObject.GetValidValue,
        /// while every other scalar getter here returns its field directly.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] definition
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_definition);
            }
            set
            {
                ReportPropertyChanging("definition");
                _definition = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("definition");
            }
        }
        private byte[] _definition;

        #endregion

    }
    
    /// <summary>
    /// Entity for tblIntgSystem. The int key Id is its only required column; EntityName, EntityId,
    /// ChangeType, State and Date are all nullable, so a row can exist with nothing but an id.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="tblIntgSystem")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class tblIntgSystem : global::System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Create a new tblIntgSystem object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static tblIntgSystem CreatetblIntgSystem(int id)
        {
            // Sets only the key, leaving all five other columns null.
            tblIntgSystem tblIntgSystem = new tblIntgSystem();
            tblIntgSystem.Id = id;
            return tblIntgSystem;
        }
        #region Primitive Properties
        /// <summary>
        /// Key property. Its setter only notifies when the value differs.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;
    
        /// <summary>
        /// Nullable string written with true to SetValidValue, so null is accepted.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityName
        {
            get
            {
                return _EntityName;
            }
            set
            {
                ReportPropertyChanging("EntityName");
                _EntityName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("EntityName");
            }
        }
        private string _EntityName;
    
        /// <summary>
        /// Nullable&lt;long&gt;. It is a plain value here, with no navigation property behind it.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> EntityId
        {
            get
            {
                return _EntityId;
            }
            set
            {
                ReportPropertyChanging("EntityId");
                _EntityId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EntityId");
            }
        }
        private global::System.Nullable<long> _EntityId;
    
        /// <summary>
        /// Nullable string. This class checks neither its content nor a fixed set of values.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ChangeType
        {
            get
            {
                return _ChangeType;
            }
            set
            {
                ReportPropertyChanging("ChangeType");
                _ChangeType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ChangeType");
            }
        }
        private string _ChangeType;
    
        /// <summary>
        /// Nullable&lt;short&gt;, so stored values are limited to -32768 through 32767, and an int
        /// value must be cast by the caller before assignment.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<short> State
        {
            get
            {
                return _State;
            }
            set
            {
                ReportPropertyChanging("State");
                _State = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("State");
            }
        }
        private global::System.Nullable<short> _State;
    
        /// <summary>
        /// Nullable DateTime stored as given. No time zone conversion happens anywhere in this
        /// class.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> Date
        {
            get
            {
                return _Date;
            }
            set
            {
                ReportPropertyChanging("Date");
                _Date = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Date");
            }
        }
        private global::System.Nullable<global::System.DateTime> _Date;

        #endregion

    }
}
namespace Common
{ 
       	
    /// <summary>
    /// Holds one filter condition string. AddCondition replaces rather than appends: calling it
    /// with "a = 1" and then with "b = 2" leaves condition as "b = 2".
    /// </summary>
    public class SearchSpec
    { 
        public void AddCondition(string condition) {
            // Plain assignment with no check. A null or empty argument is stored as is, and later
            // makes ToString return null.
            this.condition = condition;
        }
 
        /// <summary>
        /// Public auto-property, so callers can also set condition directly; this bypasses
        /// AddCondition, but both routes write the same storage.
        /// </summary>
        public string condition { get; set; }
        /// <summary>
        /// Returns null, not an empty string, when no condition is set. Both null and "" give null,
        /// while "x = 1" comes back unchanged. A null result is harmless in C# string
        /// concatenation, but calling a method on it throws.
        /// </summary>
        public override string ToString() {
            // IsNullOrEmpty catches only null and zero-length strings. Whitespace-only text such
            // as " " is returned as is rather than turned into null.
            if(string.IsNullOrEmpty(condition)) return null;
            else return condition.ToString();
        } 
    } 
} 
