/*
 * Defines a form as a persisted entity with a key, a required name, optional numeric and binary
 * values and an integer row version. Every scalar setter brackets its field write between
 * ReportPropertyChanging and ReportPropertyChanged, so the change tracker of the base EntityObject
 * sees each edit. The navigation properties hold no fields of their own. They read and write
 * through the RelationshipManager, so links to other forms, to ctl_FormCustomizer rows and to
 * ctl_FormField rows exist only as the relationship manager tracks them. Createctl_Form is the
 * factory for a detached instance that has its non-nullable members filled in.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
namespace Common
{
/// <summary>
/// Mapped to the ctl_Form entity type of the Rendanix_ERPModel model. IsReference=true makes the
/// data contract serializer keep object identity, so the form-to-form links in both directions can
/// be serialized without looping.
/// </summary>
[global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_Form")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class ctl_Form : EntityObject
    {
        #region عوامل ایجاد کننده
        /// <summary>
        /// عامل ایجاد کننده شی جدید
        /// </summary>
        /// <param name="ctl_Form_Id">مقدار اولیه ctl_Form_Id</param>
        /// <param name="ctl_Form_Name">مقدار اولیه ctl_Form_Name</param>
        /// <param name="ctl_Form_RowVersion">مقدار اولیه ctl_Form_RowVersion</param>
        public static ctl_Form Createctl_Form(global::System.Int64 ctl_Form_Id, global::System.String ctl_Form_Name, global::System.Int32 ctl_Form_RowVersion)
        {
            // Builds a detached form through the same setters that later edits use, so the
            // non-null rule on the name still applies here. Only the three non-nullable members
            // are set; ctl_Form_Parent, ctl_Form_Information and ctl_Form_BaseId stay null.
            // Example: Createctl_Form(0, "A", 1) leaves the id at its default of 0 without any
            // change report, because the id setter skips equal values.
            ctl_Form ctl_Form = new ctl_Form();
            ctl_Form.ctl_Form_Id = ctl_Form_Id;
            // Passing null here fails inside the name setter, because that setter calls
            // SetValidValue with nullable set to false.
            ctl_Form.ctl_Form_Name = ctl_Form_Name;
            ctl_Form.ctl_Form_RowVersion = ctl_Form_RowVersion;
            return ctl_Form;
        }

        #endregion

        #region ویژگی های اسکالر
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_Form_Id
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ctl_Form_Id
        {
            get
            {
                return _ctl_Form_Id;
            }
            set
            {
                // This is the entity key. Assigning the value it already holds does nothing and
                // raises no notification. The other setters report a change even when the new
                // value equals the old one.
                if (_ctl_Form_Id != value)
                {
                    // The changing report must come before the field write so the tracker can take
                    // the old value. The changed report comes after the write so the property is
                    // then marked modified.
                    this.ReportPropertyChanging("ctl_Form_Id");
                    _ctl_Form_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ctl_Form_Id");
                }
            }
        }
        private global::System.Int64 _ctl_Form_Id;
        
        #endregion

        #region ویژگی های تکمیل شده و قابل دستیابی به مقدار
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_Form_Name
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ctl_Form_Name
        {
            get
            {
                return _ctl_Form_Name;
            }
            set
            {
                this.ReportPropertyChanging("ctl_Form_Name");
                // The false flag rejects null, so a form name cannot be cleared by assigning null;
                // the property is declared with IsNullable=false.
                _ctl_Form_Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ctl_Form_Name");
            }
        }
        private global::System.String _ctl_Form_Name;
    
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_Form_Parent
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int64> ctl_Form_Parent
        {
            get
            {
                return _ctl_Form_Parent;
            }
            set
            {
                this.ReportPropertyChanging("ctl_Form_Parent");
                // Null is accepted and stored as is. The setter does not check that the value
                // names an existing form.
                _ctl_Form_Parent = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_Form_Parent");
            }
        }
        private Nullable<global::System.Int64> _ctl_Form_Parent;
    
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_Form_Information
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Byte[] ctl_Form_Information
        {
            get
            {
                // Unlike the numeric getters, the array is read through
                // StructuralObject.GetValidValue instead of returning the field directly.
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_ctl_Form_Information);
            }
            set
            {
                this.ReportPropertyChanging("ctl_Form_Information");
                // The true flag lets null through, which matches IsNullable=true on this binary
                // member.
                _ctl_Form_Information = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ctl_Form_Information");
            }
        }
        private global::System.Byte[] _ctl_Form_Information;
    
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_Form_BaseId
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int64> ctl_Form_BaseId
        {
            get
            {
                return _ctl_Form_BaseId;
            }
            set
            {
                this.ReportPropertyChanging("ctl_Form_BaseId");
                _ctl_Form_BaseId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_Form_BaseId");
            }
        }
        private Nullable<global::System.Int64> _ctl_Form_BaseId;
    
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_Form_RowVersion
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ctl_Form_RowVersion
        {
            get
            {
                return _ctl_Form_RowVersion;
            }
            set
            {
                this.ReportPropertyChanging("ctl_Form_RowVersion");
                // Any Int32 is accepted. Nothing here increments the row version or compares it;
                // its value is whatever the caller or the store supplies.
                _ctl_Form_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_Form_RowVersion");
            }
        }
        private global::System.Int32 _ctl_Form_RowVersion;

        #endregion

        #region ویژگی های پیمایش
        /// <summary>
        /// ویژگی پیمایششی برای پایانه ای از انجمن با نام نمایش FK_ctl_Form_ctl_Form_Source و هویت FK_ctl_Form_ctl_Form
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_Form_ctl_Form", "ctl_Form1")]
        public EntityCollection<ctl_Form> ctl_Form1
        {
            get
            {
                // This is the collection end, role ctl_Form1, of the FK_ctl_Form_ctl_Form
                // relationship, which links forms to other forms. ctl_Form2 below is the
                // single-valued end of the same relationship, so a form placed in A.ctl_Form1
                // shows A as its ctl_Form2 once the relationship manager tracks both.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ctl_Form>("Rendanix_ERPModel.FK_ctl_Form_ctl_Form", "ctl_Form1");
            }
            set
            {
                // Assigning null is silently ignored and does not empty the collection. A non-null
                // collection is handed to InitializeRelatedCollection to become this end of the
                // relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ctl_Form>("Rendanix_ERPModel.FK_ctl_Form_ctl_Form", "ctl_Form1", value);
                }
            }
        }

        /// <summary>
        /// ویژگی پیمایشی برای پایانه ای با نام نمایش FK_ctl_Form_ctl_Form_Target و هویت FK_ctl_Form_ctl_Form
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_Form_ctl_Form", "ctl_Form")]
        public ctl_Form ctl_Form2
        {
            get
            {
                // Returns null when no related form is attached or loaded. Setting the reference's
                // Value, including to null, changes the link through the relationship manager.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_Form_ctl_Form", "ctl_Form").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_Form_ctl_Form", "ctl_Form").Value = value;
            }
        }
        /// <summary>
        /// ویژگی ارجاع برای پایانه ای با نام نمایش FK_ctl_Form_ctl_Form_Target و هویت FK_ctl_Form_ctl_Form
        /// </summary>
        [BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ctl_Form> ctl_Form2Reference
        {
            get
            {
                // Exposes the EntityReference itself, for example to call Load or check IsLoaded,
                // which the plain ctl_Form2 property cannot do. Browsable(false) keeps it out of
                // designer property grids.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_Form_ctl_Form", "ctl_Form");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_Form_ctl_Form", "ctl_Form", value);
                }
            }
        }

        /// <summary>
        /// ویژگی پیمایششی برای پایانه ای از انجمن با نام نمایش FK_ctl_FormCustomizer_ctl_Form_Source و هویت FK_ctl_FormCustomizer_ctl_Form
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_FormCustomizer_ctl_Form", "ctl_FormCustomizer")]
        public EntityCollection<ctl_FormCustomizer> ctl_FormCustomizer
        {
            get
            {
                // These are customizer rows on the many side of FK_ctl_FormCustomizer_ctl_Form.
                // Their single-valued end is ctl_FormCustomizer.ctl_Form, so the two views
                // describe the same links.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ctl_FormCustomizer>("Rendanix_ERPModel.FK_ctl_FormCustomizer_ctl_Form", "ctl_FormCustomizer");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ctl_FormCustomizer>("Rendanix_ERPModel.FK_ctl_FormCustomizer_ctl_Form", "ctl_FormCustomizer", value);
                }
            }
        }

        /// <summary>
        /// ویژگی پیمایششی برای پایانه ای از انجمن با نام نمایش FK_ctl_FormField_ctl_Form_Source و هویت FK_ctl_FormField_ctl_Form
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_FormField_ctl_Form", "ctl_FormField")]
        public EntityCollection<ctl_FormField> ctl_FormField
        {
            get
            {
                // These are field rows on the many side of FK_ctl_FormField_ctl_Form, mirrored by
                // ctl_FormField.ctl_Form. A null assignment in the setter is ignored, as for the
                // other collections.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ctl_FormField>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Form", "ctl_FormField");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ctl_FormField>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Form", "ctl_FormField", value);
                }
            }
        }
        #endregion
    }
}
