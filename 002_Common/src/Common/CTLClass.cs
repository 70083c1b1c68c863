/*
 * Defines three Entity Framework entity classes that derive from EntityObject and are mapped to
 * the Rendanix_ERPModel conceptual model by their Edm attributes. Each scalar property wraps a
 * private field, and its setter follows the same sequence: ReportPropertyChanging, validation
 * through StructuralObject.SetValidValue, the store, then ReportPropertyChanged, so a change
 * tracker attached to the entity sees every edit. Each static Create method builds a detached
 * instance and fills exactly the properties marked IsNullable=false. ctl_MenuItems also relates to
 * other ctl_MenuItems rows through one self relationship, exposed as a collection, a single
 * related item and that item's EntityReference, all served by the entity's RelationshipManager.
 * DataContract with IsReference=true and DataMember on every property let DataContractSerializer
 * carry these objects, and their mutual references, as a graph.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_MenuItems")]
    public class ctl_MenuItems : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ctl_MenuItems object.
        /// </summary>
        /// <param name="ctl_MenuItems_Id">Initial value of the ctl_MenuItems_Id property.</param>
        /// <param name="ctl_MenuItems_Name">Initial value of the ctl_MenuItems_Name property.</param>
        /// <param name="ctl_MenuItems_Description">Initial value of the ctl_MenuItems_Description property.</param>
        public static ctl_MenuItems Createctl_MenuItems(global::System.Int64 ctl_MenuItems_Id, global::System.String ctl_MenuItems_Name, global::System.String ctl_MenuItems_Description)
        {
            // The instance is filled through the public setters rather than the fields, so each
            // argument passes the same null check and change reporting as any later assignment.
            // Only the three properties marked IsNullable=false are set; every optional property
            // stays null. For example, Createctl_MenuItems(7, null, "x") throws
            // ConstraintException at the name assignment, and the description is never reached.
            ctl_MenuItems ctl_MenuItems = new ctl_MenuItems();
            ctl_MenuItems.ctl_MenuItems_Id = ctl_MenuItems_Id;
            ctl_MenuItems.ctl_MenuItems_Name = ctl_MenuItems_Name;
            ctl_MenuItems.ctl_MenuItems_Description = ctl_MenuItems_Description;
            // The returned object is not attached to any context, so nothing is saved until the
            // caller adds it to one.
            return ctl_MenuItems;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ctl_MenuItems_Id
        {
            // Returns the stored key as is; a default-constructed instance reports 0 here until a
            // value is assigned.
            get
            {
                return _ctl_MenuItems_Id;
            }
            set
            {
                // Only key setters compare before reporting. Entity Framework refuses a key change
                // on a tracked entity, so the guard lets code reassign the key it already holds
                // (say 5 again on an entity loaded with Id 5) with no notification at all, while a
                // real change such as 5 to 6 reaches ReportPropertyChanging.
                if (_ctl_MenuItems_Id != value)
                {
                    // Changing must be reported before the field is written so the tracker can
                    // still read the old value; Changed afterwards lets it mark the property
                    // modified and raise PropertyChanged.
                    ReportPropertyChanging("ctl_MenuItems_Id");
                    // For Int64 SetValidValue returns its argument unchanged, so every long value,
                    // negative ones included, is accepted.
                    _ctl_MenuItems_Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctl_MenuItems_Id");
                }
            }
        }
        /// <summary>
        /// Writing this field directly bypasses both notifications, so the tracker would not record
        /// the change.
        /// </summary>
        private global::System.Int64 _ctl_MenuItems_Id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ctl_MenuItems_Name
        {
            get
            {
                return _ctl_MenuItems_Name;
            }
            // Unlike the key, this setter has no equality check: every assignment is reported,
            // even one that repeats the current value.
            set
            {
                ReportPropertyChanging("ctl_MenuItems_Name");
                // The false argument marks the value as required: null makes SetValidValue throw
                // ConstraintException before the field is written, so the old name stays. Only
                // null is checked, so an empty string is stored.
                _ctl_MenuItems_Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_MenuItems_Name");
            }
        }
        /// <summary>
        /// Holds null on a default-constructed instance even though the property is declared not
        /// nullable; only the factory or the setter enforces the rule.
        /// </summary>
        private global::System.String _ctl_MenuItems_Name;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ctl_MenuItems_Description
        {
            get
            {
                return _ctl_MenuItems_Description;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_Description");
                // Same required-string rule as the name: null is rejected, and any other string,
                // empty included, is kept exactly as given.
                _ctl_MenuItems_Description = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_MenuItems_Description");
            }
        }
        private global::System.String _ctl_MenuItems_Description;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ctl_MenuItems_ExecutionData
        {
            get
            {
                return _ctl_MenuItems_ExecutionData;
            }
            set
            {
                // Passing true lets null through, so clearing this optional text is a valid
                // assignment that is still reported to the tracker.
                ReportPropertyChanging("ctl_MenuItems_ExecutionData");
                _ctl_MenuItems_ExecutionData = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_MenuItems_ExecutionData");
            }
        }
        private global::System.String _ctl_MenuItems_ExecutionData;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> ctl_MenuItems_ParentId
        {
            get
            {
                return _ctl_MenuItems_ParentId;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_ParentId");
                // Nullable<Int64> accepts null as well as any long value, and assigning it does
                // not by itself touch the ctl_MenuItems2 navigation property.
                _ctl_MenuItems_ParentId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_MenuItems_ParentId");
            }
        }
        private global::System.Nullable<global::System.Int64> _ctl_MenuItems_ParentId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] ctl_MenuItems_Icon
        {
            get
            {
                // For byte arrays, GetValidValue hands back a copy of the stored array, so editing
                // the returned bytes changes neither the entity nor the tracked state; to record a
                // change, assign a new array through the setter.
                return StructuralObject.GetValidValue(_ctl_MenuItems_Icon);
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_Icon");
                // Null is permitted here, so an item can have its icon removed by assigning null.
                _ctl_MenuItems_Icon = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_MenuItems_Icon");
            }
        }
        /// <summary>
        /// Holds the raw icon bytes; the getter never exposes this array itself, only a copy of it.
        /// </summary>
        private global::System.Byte[] _ctl_MenuItems_Icon;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ctl_MenuItems_IconType
        {
            get
            {
                return _ctl_MenuItems_IconType;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_IconType");
                // Stored independently of the icon bytes: nothing in this class keeps the two in
                // step, so setting one leaves the other unchanged.
                _ctl_MenuItems_IconType = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_MenuItems_IconType");
            }
        }
        private global::System.String _ctl_MenuItems_IconType;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> ctl_MenuItems_RowVersion
        {
            get
            {
                return _ctl_MenuItems_RowVersion;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_RowVersion");
                // Unlike ctl_Object and ctl_PrintDesign, whose row versions are plain Int32
                // values, this row version is nullable and may be left null.
                _ctl_MenuItems_RowVersion = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_MenuItems_RowVersion");
            }
        }
        private global::System.Nullable<global::System.Int32> _ctl_MenuItems_RowVersion;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> ctl_MenuItems_Order
        {
            get
            {
                return _ctl_MenuItems_Order;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_Order");
                // Nullable order: null is stored as given, and any sorting rule for items without
                // an order belongs to the code that reads it.
                _ctl_MenuItems_Order = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_MenuItems_Order");
            }
        }
        private global::System.Nullable<global::System.Int32> _ctl_MenuItems_Order;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ctl_MenuItems_LatinDescription
        {
            get
            {
                return _ctl_MenuItems_LatinDescription;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_LatinDescription");
                // Optional text that follows the same nullable-string rule as
                // ctl_MenuItems_Description's neighbours, so null and empty are both stored.
                _ctl_MenuItems_LatinDescription = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_MenuItems_LatinDescription");
            }
        }
        private global::System.String _ctl_MenuItems_LatinDescription;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ctl_MenuItems_Param
        {
            get
            {
                return _ctl_MenuItems_Param;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_Param");
                // Optional string: any text or null is accepted unchanged, with no parsing or
                // format check in this class.
                _ctl_MenuItems_Param = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_MenuItems_Param");
            }
        }
        private global::System.String _ctl_MenuItems_Param;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ctl_MenuItems_OfficeSharingInspector
        {
            get
            {
                return _ctl_MenuItems_OfficeSharingInspector;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_OfficeSharingInspector");
                // Optional string stored verbatim, null included; each assignment raises both
                // change notifications.
                _ctl_MenuItems_OfficeSharingInspector = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_MenuItems_OfficeSharingInspector");
            }
        }
        private global::System.String _ctl_MenuItems_OfficeSharingInspector;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ctl_MenuItems_ViewClassResource
        {
            get
            {
                return _ctl_MenuItems_ViewClassResource;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_ViewClassResource");
                // Optional string stored verbatim; this class does not resolve it to anything.
                _ctl_MenuItems_ViewClassResource = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_MenuItems_ViewClassResource");
            }
        }
        private global::System.String _ctl_MenuItems_ViewClassResource;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ctl_MenuItems_ApplicationName
        {
            get
            {
                return _ctl_MenuItems_ApplicationName;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_ApplicationName");
                // Optional string stored verbatim; it is the last scalar property of
                // ctl_MenuItems.
                _ctl_MenuItems_ApplicationName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_MenuItems_ApplicationName");
            }
        }
        private global::System.String _ctl_MenuItems_ApplicationName;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_MenuItems_ctl_MenuItems", "ctl_MenuItems1")]
        public EntityCollection<ctl_MenuItems> ctl_MenuItems1
        {
            get
            {
                // Returns the collection for the end named "ctl_MenuItems1" of the self
                // relationship, and the RelationshipManager creates an empty one on first access,
                // so the getter does not return null. Adding an item here updates that item's
                // ctl_MenuItems2 to point back at this entity.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ctl_MenuItems>("Rendanix_ERPModel.FK_ctl_MenuItems_ctl_MenuItems", "ctl_MenuItems1");
            }
            set
            {
                // An assignment of null is ignored and the existing collection stays. A non-null
                // collection is handed to InitializeRelatedCollection, which takes an
                // EntityCollection built separately, as DataContractSerializer does when it reads
                // this DataMember.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ctl_MenuItems>("Rendanix_ERPModel.FK_ctl_MenuItems_ctl_MenuItems", "ctl_MenuItems1", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_MenuItems_ctl_MenuItems", "ctl_MenuItems")]
        public ctl_MenuItems ctl_MenuItems2
        {
            get
            {
                // Reads the single related item at the "ctl_MenuItems" end of the same
                // relationship as ctl_MenuItems1. The result is null when no item is related, or
                // when the related item has not been brought into memory.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_MenuItems>("Rendanix_ERPModel.FK_ctl_MenuItems_ctl_MenuItems", "ctl_MenuItems").Value;
            }
            // Setting Value goes through relationship fix-up: this entity joins the new item's
            // ctl_MenuItems1 collection and leaves the previous one's, while null clears the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_MenuItems>("Rendanix_ERPModel.FK_ctl_MenuItems_ctl_MenuItems", "ctl_MenuItems").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ctl_MenuItems> ctl_MenuItems2Reference
        {
            get
            {
                // Returns the EntityReference object itself, the same one ctl_MenuItems2 reads
                // Value from, so callers can use its Load, IsLoaded and EntityKey members.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_MenuItems>("Rendanix_ERPModel.FK_ctl_MenuItems_ctl_MenuItems", "ctl_MenuItems");
            }
            set
            {
                // Null is ignored, as with the collection setter; a non-null reference is attached
                // through InitializeRelatedReference, which lets a deserialized reference be
                // connected to this entity.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ctl_MenuItems>("Rendanix_ERPModel.FK_ctl_MenuItems_ctl_MenuItems", "ctl_MenuItems", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_Object")]
    public class ctl_Object : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ctl_Object object.
        /// </summary>
        /// <param name="ctl_Object_Id">Initial value of the ctl_Object_Id property.</param>
        /// <param name="ctl_Object_Name">Initial value of the ctl_Object_Name property.</param>
        /// <param name="ctl_Object_Caption">Initial value of the ctl_Object_Caption property.</param>
        /// <param name="gnr_Lookup_IdLanguageId">Initial value of the gnr_Lookup_IdLanguageId property.</param>
        /// <param name="ctl_Object_RowVersion">Initial value of the ctl_Object_RowVersion property.</param>
        public static ctl_Object Createctl_Object(global::System.Int64 ctl_Object_Id, global::System.String ctl_Object_Name, global::System.String ctl_Object_Caption, global::System.Int64 gnr_Lookup_IdLanguageId, global::System.Int32 ctl_Object_RowVersion)
        {
            // All five arguments fill the five properties marked IsNullable=false, so ctl_Object
            // has no optional scalar left unset. For example, Createctl_Object(1, "n", null, 2, 0)
            // throws ConstraintException at the caption.
            ctl_Object ctl_Object = new ctl_Object();
            ctl_Object.ctl_Object_Id = ctl_Object_Id;
            ctl_Object.ctl_Object_Name = ctl_Object_Name;
            ctl_Object.ctl_Object_Caption = ctl_Object_Caption;
            ctl_Object.gnr_Lookup_IdLanguageId = gnr_Lookup_IdLanguageId;
            // The row version is a required Int32 here and must be supplied; passing 0 is accepted
            // like any other int.
            ctl_Object.ctl_Object_RowVersion = ctl_Object_RowVersion;
            return ctl_Object;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ctl_Object_Id
        {
            get
            {
                return _ctl_Object_Id;
            }
            set
            {
                // Same key guard as ctl_MenuItems: an equal value skips reporting, and a different
                // value on a tracked entity reaches the tracker's key-change check.
                if (_ctl_Object_Id != value)
                {
                    ReportPropertyChanging("ctl_Object_Id");
                    _ctl_Object_Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctl_Object_Id");
                }
            }
        }
        private global::System.Int64 _ctl_Object_Id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ctl_Object_Name
        {
            get
            {
                return _ctl_Object_Name;
            }
            set
            {
                ReportPropertyChanging("ctl_Object_Name");
                // Required string: null throws ConstraintException and leaves the previous name in
                // place, while an empty string is accepted.
                _ctl_Object_Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_Object_Name");
            }
        }
        private global::System.String _ctl_Object_Name;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ctl_Object_Caption
        {
            get
            {
                return _ctl_Object_Caption;
            }
            set
            {
                ReportPropertyChanging("ctl_Object_Caption");
                // The caption is required just like the name, so both must be non-null for the
                // factory to succeed.
                _ctl_Object_Caption = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_Object_Caption");
            }
        }
        private global::System.String _ctl_Object_Caption;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 gnr_Lookup_IdLanguageId
        {
            get
            {
                return _gnr_Lookup_IdLanguageId;
            }
            set
            {
                ReportPropertyChanging("gnr_Lookup_IdLanguageId");
                // Required Int64 with no range check: 0 and negative values are stored as given.
                _gnr_Lookup_IdLanguageId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gnr_Lookup_IdLanguageId");
            }
        }
        private global::System.Int64 _gnr_Lookup_IdLanguageId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ctl_Object_RowVersion
        {
            get
            {
                return _ctl_Object_RowVersion;
            }
            set
            {
                ReportPropertyChanging("ctl_Object_RowVersion");
                // Plain Int32 stored as given; this class does not increment it, so any versioning
                // depends on the code or the store that writes it.
                _ctl_Object_RowVersion = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_Object_RowVersion");
            }
        }
        private global::System.Int32 _ctl_Object_RowVersion;

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_PrintDesign")]
    public class ctl_PrintDesign : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ctl_PrintDesign object.
        /// </summary>
        /// <param name="ctl_PrintDesign_Id">Initial value of the ctl_PrintDesign_Id property.</param>
        /// <param name="ctl_PrintDesign_ClassName">Initial value of the ctl_PrintDesign_ClassName property.</param>
        /// <param name="ctl_PrintDesign_Systemic">Initial value of the ctl_PrintDesign_Systemic property.</param>
        /// <param name="ctl_PrintDesign_Title">Initial value of the ctl_PrintDesign_Title property.</param>
        /// <param name="ctl_PrintDesign_ReportName">Initial value of the ctl_PrintDesign_ReportName property.</param>
        /// <param name="ctl_PrintDesign_Order">Initial value of the ctl_PrintDesign_Order property.</param>
        /// <param name="ctl_PrintDesign_IsDefaultDesign">Initial value of the ctl_PrintDesign_IsDefaultDesign property.</param>
        /// <param name="ctl_PrintDesign_RowVersion">Initial value of the ctl_PrintDesign_RowVersion property.</param>
        /// <param name="gnr_Office_Id">Initial value of the gnr_Office_Id property.</param>
        public static ctl_PrintDesign Createctl_PrintDesign(global::System.Int64 ctl_PrintDesign_Id, global::System.String ctl_PrintDesign_ClassName, global::System.Boolean ctl_PrintDesign_Systemic, global::System.String ctl_PrintDesign_Title, global::System.String ctl_PrintDesign_ReportName, global::System.Int32 ctl_PrintDesign_Order, global::System.Boolean ctl_PrintDesign_IsDefaultDesign, global::System.Int32 ctl_PrintDesign_RowVersion, global::System.Int64 gnr_Office_Id)
        {
            // Nine arguments fill the nine properties marked IsNullable=false. The seven optional
            // ones (parameter, report file, owner, language type, modifier, modify time and
            // settings) stay null.
            ctl_PrintDesign ctl_PrintDesign = new ctl_PrintDesign();
            ctl_PrintDesign.ctl_PrintDesign_Id = ctl_PrintDesign_Id;
            ctl_PrintDesign.ctl_PrintDesign_ClassName = ctl_PrintDesign_ClassName;
            // A bool cannot be null, so the factory's required bools only fix the starting value;
            // a default-constructed instance holds false here.
            ctl_PrintDesign.ctl_PrintDesign_Systemic = ctl_PrintDesign_Systemic;
            ctl_PrintDesign.ctl_PrintDesign_Title = ctl_PrintDesign_Title;
            ctl_PrintDesign.ctl_PrintDesign_ReportName = ctl_PrintDesign_ReportName;
            ctl_PrintDesign.ctl_PrintDesign_Order = ctl_PrintDesign_Order;
            ctl_PrintDesign.ctl_PrintDesign_IsDefaultDesign = ctl_PrintDesign_IsDefaultDesign;
            ctl_PrintDesign.ctl_PrintDesign_RowVersion = ctl_PrintDesign_RowVersion;
            ctl_PrintDesign.gnr_Office_Id = gnr_Office_Id;
            return ctl_PrintDesign;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ctl_PrintDesign_Id
        {
            get
            {
                return _ctl_PrintDesign_Id;
            }
            set
            {
                // Key guard as in the other entities: reassigning the current Id is silent, while
                // any other value is reported as a key change.
                if (_ctl_PrintDesign_Id != value)
                {
                    ReportPropertyChanging("ctl_PrintDesign_Id");
                    _ctl_PrintDesign_Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctl_PrintDesign_Id");
                }
            }
        }
        private global::System.Int64 _ctl_PrintDesign_Id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ctl_PrintDesign_ClassName
        {
            get
            {
                return _ctl_PrintDesign_ClassName;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_ClassName");
                // Required string: null is rejected with ConstraintException before the field
                // changes.
                _ctl_PrintDesign_ClassName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_PrintDesign_ClassName");
            }
        }
        private global::System.String _ctl_PrintDesign_ClassName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ctl_PrintDesign_Parameter
        {
            get
            {
                return _ctl_PrintDesign_Parameter;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_Parameter");
                // Optional text: null clears it, and any string is stored without interpretation.
                _ctl_PrintDesign_Parameter = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_PrintDesign_Parameter");
            }
        }
        private global::System.String _ctl_PrintDesign_Parameter;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ctl_PrintDesign_Systemic
        {
            get
            {
                return _ctl_PrintDesign_Systemic;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_Systemic");
                // SetValidValue for Boolean returns its argument, so true and false are both
                // stored unchanged and always reported.
                _ctl_PrintDesign_Systemic = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_PrintDesign_Systemic");
            }
        }
        private global::System.Boolean _ctl_PrintDesign_Systemic;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ctl_PrintDesign_Title
        {
            get
            {
                return _ctl_PrintDesign_Title;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_Title");
                // The title is required: null throws ConstraintException, while empty is allowed.
                _ctl_PrintDesign_Title = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_PrintDesign_Title");
            }
        }
        private global::System.String _ctl_PrintDesign_Title;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ctl_PrintDesign_ReportName
        {
            get
            {
                return _ctl_PrintDesign_ReportName;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_ReportName");
                // Required like the title; the factory therefore fails on a null report name
                // before it sets the order or any later property.
                _ctl_PrintDesign_ReportName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_PrintDesign_ReportName");
            }
        }
        private global::System.String _ctl_PrintDesign_ReportName;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] ctl_PrintDesign_ReportFile
        {
            get
            {
                // Each read returns a fresh copy of the whole stored array, so code that reads the
                // file several times pays for a copy on every call and should keep its own
                // reference.
                return StructuralObject.GetValidValue(_ctl_PrintDesign_ReportFile);
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_ReportFile");
                // Null is allowed, so a design can exist without file content; the assigned array
                // is stored through SetValidValue after the changing notification.
                _ctl_PrintDesign_ReportFile = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_PrintDesign_ReportFile");
            }
        }
        private global::System.Byte[] _ctl_PrintDesign_ReportFile;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> ctl_PrintDesign_DesingOwner
        {
            get
            {
                return _ctl_PrintDesign_DesingOwner;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_DesingOwner");
                // Optional Int64: null is a valid value, so readers must handle HasValue being
                // false.
                _ctl_PrintDesign_DesingOwner = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_PrintDesign_DesingOwner");
            }
        }
        private global::System.Nullable<global::System.Int64> _ctl_PrintDesign_DesingOwner;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ctl_PrintDesign_Order
        {
            get
            {
                return _ctl_PrintDesign_Order;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_Order");
                // Required Int32 with no range check, so the factory's order argument is stored
                // exactly as passed, negative values included.
                _ctl_PrintDesign_Order = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_PrintDesign_Order");
            }
        }
        private global::System.Int32 _ctl_PrintDesign_Order;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ctl_PrintDesign_IsDefaultDesign
        {
            get
            {
                return _ctl_PrintDesign_IsDefaultDesign;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_IsDefaultDesign");
                // A plain required bool stored as given; this class does not compare it against
                // other ctl_PrintDesign instances.
                _ctl_PrintDesign_IsDefaultDesign = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_PrintDesign_IsDefaultDesign");
            }
        }
        private global::System.Boolean _ctl_PrintDesign_IsDefaultDesign;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int32> ctl_PrintDesign_LanguageType
        {
            get
            {
                return _ctl_PrintDesign_LanguageType;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_LanguageType");
                // Optional Int32: null and every int value are stored unchanged.
                _ctl_PrintDesign_LanguageType = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_PrintDesign_LanguageType");
            }
        }
        private global::System.Nullable<global::System.Int32> _ctl_PrintDesign_LanguageType;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ctl_PrintDesign_RowVersion
        {
            get
            {
                return _ctl_PrintDesign_RowVersion;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_RowVersion");
                // Required row version, supplied by the factory, stored as given and not changed
                // by this class.
                _ctl_PrintDesign_RowVersion = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_PrintDesign_RowVersion");
            }
        }
        private global::System.Int32 _ctl_PrintDesign_RowVersion;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 gnr_Office_Id
        {
            get
            {
                return _gnr_Office_Id;
            }
            set
            {
                ReportPropertyChanging("gnr_Office_Id");
                // Required Int64 set by the factory; 0 and negative values pass validation
                // unchanged.
                _gnr_Office_Id = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gnr_Office_Id");
            }
        }
        private global::System.Int64 _gnr_Office_Id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> gnr_Person_IdModifier
        {
            get
            {
                return _gnr_Person_IdModifier;
            }
            set
            {
                ReportPropertyChanging("gnr_Person_IdModifier");
                // Optional Int64 that may stay null; it is not among the factory's arguments.
                _gnr_Person_IdModifier = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gnr_Person_IdModifier");
            }
        }
        private global::System.Nullable<global::System.Int64> _gnr_Person_IdModifier;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> ctl_PrintDesign_ModifyTime
        {
            get
            {
                return _ctl_PrintDesign_ModifyTime;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_ModifyTime");
                // The DateTime is stored exactly as given, Kind included, with no conversion to
                // another time zone; null leaves the time unset.
                _ctl_PrintDesign_ModifyTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_PrintDesign_ModifyTime");
            }
        }
        private Nullable<global::System.DateTime> _ctl_PrintDesign_ModifyTime;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ctl_PrintDesign_ReportSettings
        {
            get
            {
                return _ctl_PrintDesign_ReportSettings;
            }
            set
            {
                ReportPropertyChanging("ctl_PrintDesign_ReportSettings");
                // Optional string stored verbatim; null is accepted because the nullable flag
                // passed to SetValidValue is true.
                _ctl_PrintDesign_ReportSettings = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_PrintDesign_ReportSettings");
            }
        }
        /// <summary>
        /// Last backing field of ctl_PrintDesign; as with the others, assigning it directly skips
        /// change reporting.
        /// </summary>
        private global::System.String _ctl_PrintDesign_ReportSettings;

        #endregion
    }

    #endregion
    
}
