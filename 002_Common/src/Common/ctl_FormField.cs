/*
 * Links a form to an optional field as a persisted entity: its own key, a required form id, an
 * optional field id and an integer row version. The scalar setters notify the base EntityObject
 * around each field write. Two pairs of navigation members, a plain entity property plus its
 * EntityReference, resolve the related ctl_Field and ctl_Form through the RelationshipManager. The
 * form pair shares FK_ctl_FormField_ctl_Form with ctl_Form.ctl_FormField. Createctl_FormField
 * returns a detached instance with the non-nullable members set.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
namespace Common
{
/// <summary>
/// Mapped to the ctl_FormField entity type of the Rendanix_ERPModel model. IsReference=true
/// preserves the references to the linked form and field when serializing.
/// </summary>
[global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_FormField")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class ctl_FormField : EntityObject
    {
        #region عوامل ایجاد کننده
        /// <summary>
        /// عامل ایجاد کننده شی جدید
        /// </summary>
        /// <param name="ctl_FormField_Id">مقدار اولیه ctl_FormField_Id</param>
        /// <param name="ctl_Form_Id">مقدار اولیه ctl_Form_Id</param>
        /// <param name="ctl_FormField_RowVersion">مقدار اولیه ctl_FormField_RowVersion</param>
        public static ctl_FormField Createctl_FormField(global::System.Int64 ctl_FormField_Id, global::System.Int64 ctl_Form_Id, global::System.Int32 ctl_FormField_RowVersion)
        {
            // Sets only the key, the form id and the row version. ctl_Field_Id is left null and
            // neither navigation is linked. Example: Createctl_FormField(3, 9, 1) yields a field
            // row whose ctl_Form_Id is 9, whose ctl_Field_Id is null and whose ctl_Form is null
            // until loaded or assigned.
            ctl_FormField ctl_FormField = new ctl_FormField();
            ctl_FormField.ctl_FormField_Id = ctl_FormField_Id;
            ctl_FormField.ctl_Form_Id = ctl_Form_Id;
            ctl_FormField.ctl_FormField_RowVersion = ctl_FormField_RowVersion;
            return ctl_FormField;
        }

        #endregion

        #region ویژگی های اسکالر
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormField_Id
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ctl_FormField_Id
        {
            get
            {
                return _ctl_FormField_Id;
            }
            set
            {
                // This is the entity key. An equal value is ignored without notification, unlike
                // the non-key setters below.
                if (_ctl_FormField_Id != value)
                {
                    this.ReportPropertyChanging("ctl_FormField_Id");
                    _ctl_FormField_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ctl_FormField_Id");
                }
            }
        }
        private global::System.Int64 _ctl_FormField_Id;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_Form_Id
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ctl_Form_Id
        {
            get
            {
                return _ctl_Form_Id;
            }
            set
            {
                // Only the scalar is written and reported here. The ctl_Form navigation further
                // down is a separate member and is not touched by this setter.
                this.ReportPropertyChanging("ctl_Form_Id");
                _ctl_Form_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_Form_Id");
            }
        }
        private global::System.Int64 _ctl_Form_Id;
    
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_Field_Id
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int64> ctl_Field_Id
        {
            get
            {
                return _ctl_Field_Id;
            }
            set
            {
                // Null is accepted, since the member is declared nullable. Any non-null value is
                // stored without checking for a matching ctl_Field.
                this.ReportPropertyChanging("ctl_Field_Id");
                _ctl_Field_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_Field_Id");
            }
        }
        private Nullable<global::System.Int64> _ctl_Field_Id;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormField_RowVersion
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ctl_FormField_RowVersion
        {
            get
            {
                return _ctl_FormField_RowVersion;
            }
            set
            {
                // Any Int32 is stored; the setter neither increments nor compares it.
                this.ReportPropertyChanging("ctl_FormField_RowVersion");
                _ctl_FormField_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_FormField_RowVersion");
            }
        }
        private global::System.Int32 _ctl_FormField_RowVersion;

        #endregion

        #region ویژگی های پیمایش
        /// <summary>
        /// ویژگی پیمایششی برای پایانه ای با نام نمایش FK_ctl_FormField_ctl_Field_Target و هویت FK_ctl_FormField_ctl_Field
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_FormField_ctl_Field", "ctl_Field")]
        public ctl_Field ctl_Field
        {
            get
            {
                // Resolves the single ctl_Field end of FK_ctl_FormField_ctl_Field and returns null
                // when none is attached or loaded. Assigning Value, null included, changes that
                // link through the relationship manager.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Field>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Field", "ctl_Field").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Field>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Field", "ctl_Field").Value = value;
            }
        }
        /// <summary>
        /// ویژگی ارجاع برای پایانه ای با نام نمایش FK_ctl_FormField_ctl_Field_Target و هویت FK_ctl_FormField_ctl_Field
        /// </summary>
        [BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ctl_Field> ctl_FieldReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Field>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Field", "ctl_Field");
            }
            set
            {
                // A null assignment does nothing. A non-null reference replaces the tracked one
                // through InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ctl_Field>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Field", "ctl_Field", value);
                }
            }
        }
        
        /// <summary>
        /// ویژگی پیمایششی برای پایانه ای با نام نمایش FK_ctl_FormField_ctl_Form_Target و هویت FK_ctl_FormField_ctl_Form
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_FormField_ctl_Form", "ctl_Form")]
        public ctl_Form ctl_Form
        {
            get
            {
                // This is the single-valued end of FK_ctl_FormField_ctl_Form. Its collection end
                // is ctl_Form.ctl_FormField, so linking here and adding there describe the same
                // relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Form", "ctl_Form").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Form", "ctl_Form").Value = value;
            }
        }
        /// <summary>
        /// ویژگی ارجاع برای پایانه ای با نام نمایش FK_ctl_FormField_ctl_Form_Target و هویت FK_ctl_FormField_ctl_Form
        /// </summary>
        [BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ctl_Form> ctl_FormReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Form", "ctl_Form");
            }
            set
            {
                // A null assignment is ignored, as in ctl_FieldReference above.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Form", "ctl_Form", value);
                }
            }
        }
        #endregion
    }
}
