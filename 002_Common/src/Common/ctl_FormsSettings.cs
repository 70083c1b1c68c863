/*
 * Stores a window's saved settings as a persisted entity: size, position, an integer window state,
 * two optional binary layout blobs, an optional folder name and an integer row version. It has no
 * navigation properties, so nothing in it ties a settings row to a form or a user. Every scalar
 * setter wraps its field write in ReportPropertyChanging and ReportPropertyChanged, so the base
 * EntityObject tracks each edit. Createctl_FormsSettings fills all the non-nullable members of a
 * new, detached instance.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace Common
{
/// <summary>
/// Mapped to the ctl_FormsSettings entity type of the Rendanix_ERPModel model and serializable as a
/// reference-preserving data contract.
/// </summary>
[global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_FormsSettings")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class ctl_FormsSettings : EntityObject
    {
        #region عوامل ایجاد کننده
        /// <summary>
        /// عامل ایجاد کننده شی جدید
        /// </summary>
        /// <param name="ctl_FormsSettings_Id">مقدار اولیه ctl_FormsSettings_Id</param>
        /// <param name="ctl_FormsSettings_Width">مقدار اولیه ctl_FormsSettings_Width</param>
        /// <param name="ctl_FormsSettings_Height">مقدار اولیه ctl_FormsSettings_Height</param>
        /// <param name="ctl_FormsSettings_Left">مقدار اولیه ctl_FormsSettings_Left</param>
        /// <param name="ctl_FormsSettings_Top">مقدار اولیه ctl_FormsSettings_Top</param>
        /// <param name="ctl_FormsSettings_WindowsState">مقدار اولیه ctl_FormsSettings_WindowsState</param>
        /// <param name="ctl_FormsSettings_RowVersion">مقدار اولیه ctl_FormsSettings_RowVersion</param>
        public static ctl_FormsSettings Createctl_FormsSettings(global::System.Int64 ctl_FormsSettings_Id, global::System.Int32 ctl_FormsSettings_Width, global::System.Int32 ctl_FormsSettings_Height, global::System.Int32 ctl_FormsSettings_Left, global::System.Int32 ctl_FormsSettings_Top, global::System.Int32 ctl_FormsSettings_WindowsState, global::System.Int32 ctl_FormsSettings_RowVersion)
        {
            // Assigns the seven non-nullable members through their setters.
            // ctl_FormsSettings_PanelLayout, ctl_FormsSettings_CommandsLayout and
            // ctl_FormsSettings_CurrentFolderName stay null. Example: Createctl_FormsSettings(1,
            // 800, 600, 10, 20, 0, 1) stores exactly those values with no clamping or checking.
            ctl_FormsSettings ctl_FormsSettings = new ctl_FormsSettings();
            ctl_FormsSettings.ctl_FormsSettings_Id = ctl_FormsSettings_Id;
            ctl_FormsSettings.ctl_FormsSettings_Width = ctl_FormsSettings_Width;
            ctl_FormsSettings.ctl_FormsSettings_Height = ctl_FormsSettings_Height;
            ctl_FormsSettings.ctl_FormsSettings_Left = ctl_FormsSettings_Left;
            ctl_FormsSettings.ctl_FormsSettings_Top = ctl_FormsSettings_Top;
            ctl_FormsSettings.ctl_FormsSettings_WindowsState = ctl_FormsSettings_WindowsState;
            ctl_FormsSettings.ctl_FormsSettings_RowVersion = ctl_FormsSettings_RowVersion;
            return ctl_FormsSettings;
        }

        #endregion

        #region ویژگی های اسکالر
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormsSettings_Id
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 ctl_FormsSettings_Id
        {
            get
            {
                return _ctl_FormsSettings_Id;
            }
            set
            {
                // This is the entity key. Assigning the same value is skipped without change
                // reports; every other setter in this class reports unconditionally.
                if (_ctl_FormsSettings_Id != value)
                {
                    this.ReportPropertyChanging("ctl_FormsSettings_Id");
                    _ctl_FormsSettings_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ctl_FormsSettings_Id");
                }
            }
        }
        private global::System.Int64 _ctl_FormsSettings_Id;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormsSettings_Width
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ctl_FormsSettings_Width
        {
            get
            {
                return _ctl_FormsSettings_Width;
            }
            set
            {
                // Any Int32 is stored, including zero or negative widths. Nothing here checks the
                // value against a screen or a minimum size.
                this.ReportPropertyChanging("ctl_FormsSettings_Width");
                _ctl_FormsSettings_Width = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_FormsSettings_Width");
            }
        }
        private global::System.Int32 _ctl_FormsSettings_Width;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormsSettings_Height
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ctl_FormsSettings_Height
        {
            get
            {
                return _ctl_FormsSettings_Height;
            }
            set
            {
                // Any Int32 is accepted, as for the width.
                this.ReportPropertyChanging("ctl_FormsSettings_Height");
                _ctl_FormsSettings_Height = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_FormsSettings_Height");
            }
        }
        private global::System.Int32 _ctl_FormsSettings_Height;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormsSettings_Left
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ctl_FormsSettings_Left
        {
            get
            {
                return _ctl_FormsSettings_Left;
            }
            set
            {
                // Any Int32 is stored, and negative values are accepted.
                this.ReportPropertyChanging("ctl_FormsSettings_Left");
                _ctl_FormsSettings_Left = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_FormsSettings_Left");
            }
        }
        private global::System.Int32 _ctl_FormsSettings_Left;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormsSettings_Top
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ctl_FormsSettings_Top
        {
            get
            {
                return _ctl_FormsSettings_Top;
            }
            set
            {
                this.ReportPropertyChanging("ctl_FormsSettings_Top");
                _ctl_FormsSettings_Top = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_FormsSettings_Top");
            }
        }
        private global::System.Int32 _ctl_FormsSettings_Top;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormsSettings_PanelLayout
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Byte[] ctl_FormsSettings_PanelLayout
        {
            get
            {
                // The array is read through StructuralObject.GetValidValue instead of returning
                // the backing field directly.
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_ctl_FormsSettings_PanelLayout);
            }
            set
            {
                this.ReportPropertyChanging("ctl_FormsSettings_PanelLayout");
                // The true flag allows null, so clearing the layout by assigning null is valid.
                _ctl_FormsSettings_PanelLayout = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ctl_FormsSettings_PanelLayout");
            }
        }
        private global::System.Byte[] _ctl_FormsSettings_PanelLayout;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormsSettings_CommandsLayout
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Byte[] ctl_FormsSettings_CommandsLayout
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_ctl_FormsSettings_CommandsLayout);
            }
            set
            {
                this.ReportPropertyChanging("ctl_FormsSettings_CommandsLayout");
                // Null is allowed here as well, matching IsNullable=true.
                _ctl_FormsSettings_CommandsLayout = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ctl_FormsSettings_CommandsLayout");
            }
        }
        private global::System.Byte[] _ctl_FormsSettings_CommandsLayout;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormsSettings_WindowsState
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ctl_FormsSettings_WindowsState
        {
            get
            {
                return _ctl_FormsSettings_WindowsState;
            }
            set
            {
                // The value is stored as a plain Int32. It is not checked against any enumeration,
                // so any integer is accepted.
                this.ReportPropertyChanging("ctl_FormsSettings_WindowsState");
                _ctl_FormsSettings_WindowsState = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_FormsSettings_WindowsState");
            }
        }
        private global::System.Int32 _ctl_FormsSettings_WindowsState;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormsSettings_CurrentFolderName
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ctl_FormsSettings_CurrentFolderName
        {
            get
            {
                return _ctl_FormsSettings_CurrentFolderName;
            }
            set
            {
                this.ReportPropertyChanging("ctl_FormsSettings_CurrentFolderName");
                // The true flag accepts null. A non-null string is stored as given, without
                // trimming or path checks.
                _ctl_FormsSettings_CurrentFolderName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ctl_FormsSettings_CurrentFolderName");
            }
        }
        private global::System.String _ctl_FormsSettings_CurrentFolderName;
        
        /// <summary>
        /// دستیابی به مقادیر و انتساب ctl_FormsSettings_RowVersion
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ctl_FormsSettings_RowVersion
        {
            get
            {
                return _ctl_FormsSettings_RowVersion;
            }
            set
            {
                // Any Int32 is accepted. The setter does not increment or compare it.
                this.ReportPropertyChanging("ctl_FormsSettings_RowVersion");
                _ctl_FormsSettings_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ctl_FormsSettings_RowVersion");
            }
        }
        private global::System.Int32 _ctl_FormsSettings_RowVersion;

        #endregion

    }
}
