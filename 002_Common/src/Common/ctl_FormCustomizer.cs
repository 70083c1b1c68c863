/*
 * Holds one persisted customizer record: its own key, two required Int64 ids, a required binary
 * payload and an integer row version. Scalar setters report each change to the base EntityObject
 * before and after writing the backing field. The single navigation property resolves the owning
 * ctl_Form through the RelationshipManager under FK_ctl_FormCustomizer_ctl_Form, which is the same
 * relationship that ctl_Form.ctl_FormCustomizer reads from the other end. Createctl_FormCustomizer
 * returns a detached instance with every non-nullable member set.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
namespace Common
{
/// <summary>
/// Mapped to the ctl_FormCustomizer entity type of the Rendanix_ERPModel model. IsReference=true
/// keeps shared references intact when the customizer and its form are serialized together.
/// </summary>
[global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_FormCustomizer")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class ctl_FormCustomizer : EntityObject
    {
        #region عوامل ایجاد کننده
        /// <summary>
        /// عامل ایجاد کننده شی جدید
        /// </summary>
        /// <param name="ctl_FormCustomizer_Id">مقدار اولیه ctl_FormCustomizer_Id</param>
        /// <param name="gnr_User_Id">مقدار اولیه gnr_User_Id</param>
        /// <param name="ctl_Form_Id">مقدار اولیه ctl_Form_Id</param>
        /// <param name="ctl_FormCustomizer_Data">مقدار اولیه ctl_FormCustomizer_Data</param>
        /// <param name="ctl_FormCustomizer_RowVersion">مقدار اولیه ctl_FormCustomizer_RowVersion</param>
        public static ctl_FormCustomizer Createctl_FormCustomizer(global::System.Int64 ctl_FormCustomizer_Id, global::System.Int64 gnr_User_Id, global::System.Int64 ctl_Form_Id, global::System.Byte[] ctl_FormCustomizer_Data, global::System.Int32 ctl_FormCustomizer_RowVersion)
        {
            // All five members are required, so the factory sets every one. Example:
            // Createctl_FormCustomizer(5, 2, 9, data, 1) gives an instance whose ctl_Form_Id is 9.
            // It does not attach any ctl_Form object, so the ctl_Form navigation stays null until
            // a form is linked or loaded.
            ctl_FormCustomizer ctl_FormCustomizer = new ctl_FormCustomizer();
            ctl_FormCustomizer.ctl_FormCustomizer_Id = ctl_FormCustomizer_Id;
            ctl_FormCustomizer.gnr_User_Id = gnr_User_Id;
            ctl_FormCustomizer.ctl_Form_Id = ctl_Form_Id;
            // A null array fails here, because the data setter passes false to SetValidValue.
            ctl_FormCustomizer.ctl_FormCustomizer_Data = ctl_FormCustomizer_Data;
            ctl_FormCustomizer.ctl_FormCustomizer_RowVersion = ctl_FormCustomizer_RowVersion;
            return ctl_FormCustomizer;
        }

        #endregion

        #region ویژگی های اسکالر
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormCustomizer_Id
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ctl_FormCustomizer_Id
        {
            get
            {
                return _ctl_FormCustomizer_Id;
            }
            set
            {
                // This is the entity key. Re-assigning the current value skips both change
                // reports, while every other setter in this class reports even unchanged values.
                if (_ctl_FormCustomizer_Id != value)
                {
                    this.ReportPropertyChanging("ctl_FormCustomizer_Id");
                    _ctl_FormCustomizer_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ctl_FormCustomizer_Id");
                }
            }
        }
        private global::System.Int64 _ctl_FormCustomizer_Id;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب gnr_User_Id
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 gnr_User_Id
        {
            get
            {
                return _gnr_User_Id;
            }
            set
            {
                // Any Int64 is stored. No lookup or range check is made on the id.
                this.ReportPropertyChanging("gnr_User_Id");
                _gnr_User_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("gnr_User_Id");
            }
        }
        private global::System.Int64 _gnr_User_Id;
        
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
                // This setter writes only _ctl_Form_Id and reports that one property. It does not
                // itself touch the ctl_Form navigation below.
                this.ReportPropertyChanging("ctl_Form_Id");
                _ctl_Form_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_Form_Id");
            }
        }
        private global::System.Int64 _ctl_Form_Id;
    
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormCustomizer_Data
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Byte[] ctl_FormCustomizer_Data
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_ctl_FormCustomizer_Data);
            }
            set
            {
                this.ReportPropertyChanging("ctl_FormCustomizer_Data");
                // The false flag makes null an error. This differs from
                // ctl_Form.ctl_Form_Information, where the binary member may be null.
                _ctl_FormCustomizer_Data = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ctl_FormCustomizer_Data");
            }
        }
        private global::System.Byte[] _ctl_FormCustomizer_Data;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormCustomizer_RowVersion
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ctl_FormCustomizer_RowVersion
        {
            get
            {
                return _ctl_FormCustomizer_RowVersion;
            }
            set
            {
                this.ReportPropertyChanging("ctl_FormCustomizer_RowVersion");
                _ctl_FormCustomizer_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_FormCustomizer_RowVersion");
            }
        }
        private global::System.Int32 _ctl_FormCustomizer_RowVersion;

        #endregion

        #region ویژگی های پیمایش
        /// <summary>
        /// ویژگی پیمایششی برای پایانه ای با نام نمایش FK_ctl_FormCustomizer_ctl_Form_Target و هویت FK_ctl_FormCustomizer_ctl_Form
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_FormCustomizer_ctl_Form", "ctl_Form")]
        public ctl_Form ctl_Form
        {
            get
            {
                // Yields null when no form is attached or loaded for this customizer. Assigning
                // Value relinks the customizer through the relationship manager.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_FormCustomizer_ctl_Form", "ctl_Form").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_FormCustomizer_ctl_Form", "ctl_Form").Value = value;
            }
        }
        /// <summary>
        /// ویژگی ارجاع برای پایانه ای با نام نمایش FK_ctl_FormCustomizer_ctl_Form_Target و هویت FK_ctl_FormCustomizer_ctl_Form
        /// </summary>
        [BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ctl_Form> ctl_FormReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_FormCustomizer_ctl_Form", "ctl_Form");
            }
            set
            {
                // A null assignment is ignored and leaves the current reference in place. A
                // non-null reference is installed through InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ctl_Form>("Rendanix_ERPModel.FK_ctl_FormCustomizer_ctl_Form", "ctl_Form", value);
                }
            }
        }
        #endregion
    }
}
