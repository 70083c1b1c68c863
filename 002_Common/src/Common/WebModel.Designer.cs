namespace Common
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_ContentViewSettings")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class ctl_ContentViewSettings : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ctl_ContentViewSettings object.
        /// </summary>
        /// <param name="ctl_ContentViewSettings_Id">Initial value of the ctl_ContentViewSettings_Id property.</param>
        /// <param name="ctl_ContentViewSettings_ViewName">Initial value of the ctl_ContentViewSettings_ViewName property.</param>
        /// <param name="ctl_ContentViewSettings_Layout">Initial value of the ctl_ContentViewSettings_Layout property.</param>
        /// <param name="ctl_ContentViewSettings_RowVersion">Initial value of the ctl_ContentViewSettings_RowVersion property.</param>
        public static ctl_ContentViewSettings Createctl_ContentViewSettings(long ctl_ContentViewSettings_Id, string ctl_ContentViewSettings_ViewName, byte[] ctl_ContentViewSettings_Layout, int ctl_ContentViewSettings_RowVersion)
        {
            ctl_ContentViewSettings ctl_ContentViewSettings = new ctl_ContentViewSettings();
            ctl_ContentViewSettings.ctl_ContentViewSettings_Id = ctl_ContentViewSettings_Id;
            ctl_ContentViewSettings.ctl_ContentViewSettings_ViewName = ctl_ContentViewSettings_ViewName;
            ctl_ContentViewSettings.ctl_ContentViewSettings_Layout = ctl_ContentViewSettings_Layout;
            ctl_ContentViewSettings.ctl_ContentViewSettings_RowVersion = ctl_ContentViewSettings_RowVersion;
            return ctl_ContentViewSettings;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ctl_ContentViewSettings_Id
        {
            get
            {
                return _ctl_ContentViewSettings_Id;
            }
            set
            {
                if (_ctl_ContentViewSettings_Id != value)
                {
                    ReportPropertyChanging("ctl_ContentViewSettings_Id");
                    _ctl_ContentViewSettings_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctl_ContentViewSettings_Id");
                }
            }
        }
        private long _ctl_ContentViewSettings_Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_ContentViewSettings_ViewName
        {
            get
            {
                return _ctl_ContentViewSettings_ViewName;
            }
            set
            {
                ReportPropertyChanging("ctl_ContentViewSettings_ViewName");
                _ctl_ContentViewSettings_ViewName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_ContentViewSettings_ViewName");
            }
        }
        private string _ctl_ContentViewSettings_ViewName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ctl_ContentViewSettings_Layout
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_ctl_ContentViewSettings_Layout);
            }
            set
            {
                ReportPropertyChanging("ctl_ContentViewSettings_Layout");
                _ctl_ContentViewSettings_Layout = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_ContentViewSettings_Layout");
            }
        }
        private byte[] _ctl_ContentViewSettings_Layout;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ctl_ContentViewSettings_RowVersion
        {
            get
            {
                return _ctl_ContentViewSettings_RowVersion;
            }
            set
            {
                ReportPropertyChanging("ctl_ContentViewSettings_RowVersion");
                _ctl_ContentViewSettings_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_ContentViewSettings_RowVersion");
            }
        }
        private int _ctl_ContentViewSettings_RowVersion;

        #endregion
    

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_Field")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class ctl_Field : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ctl_Field object.
        /// </summary>
        /// <param name="ctl_Field_Id">Initial value of the ctl_Field_Id property.</param>
        /// <param name="ctl_Field_Name">Initial value of the ctl_Field_Name property.</param>
        /// <param name="ctl_Field_IsData">Initial value of the ctl_Field_IsData property.</param>
        /// <param name="ctl_Field_IsCustomer">Initial value of the ctl_Field_IsCustomer property.</param>
        /// <param name="ctl_Field_Type">Initial value of the ctl_Field_Type property.</param>
        /// <param name="ctl_Field_ObjectType">Initial value of the ctl_Field_ObjectType property.</param>
        /// <param name="ctl_Field_Caption">Initial value of the ctl_Field_Caption property.</param>
        /// <param name="ctl_Field_RowVersion">Initial value of the ctl_Field_RowVersion property.</param>
        public static ctl_Field Createctl_Field(long ctl_Field_Id, string ctl_Field_Name, bool ctl_Field_IsData, bool ctl_Field_IsCustomer, byte ctl_Field_Type, byte ctl_Field_ObjectType, string ctl_Field_Caption, int ctl_Field_RowVersion)
        {
            ctl_Field ctl_Field = new ctl_Field();
            ctl_Field.ctl_Field_Id = ctl_Field_Id;
            ctl_Field.ctl_Field_Name = ctl_Field_Name;
            ctl_Field.ctl_Field_IsData = ctl_Field_IsData;
            ctl_Field.ctl_Field_IsCustomer = ctl_Field_IsCustomer;
            ctl_Field.ctl_Field_Type = ctl_Field_Type;
            ctl_Field.ctl_Field_ObjectType = ctl_Field_ObjectType;
            ctl_Field.ctl_Field_Caption = ctl_Field_Caption;
            ctl_Field.ctl_Field_RowVersion = ctl_Field_RowVersion;
            return ctl_Field;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ctl_Field_Id
        {
            get
            {
                return _ctl_Field_Id;
            }
            set
            {
                if (_ctl_Field_Id != value)
                {
                    ReportPropertyChanging("ctl_Field_Id");
                    _ctl_Field_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctl_Field_Id");
                }
            }
        }
        private long _ctl_Field_Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_Field_Name
        {
            get
            {
                return _ctl_Field_Name;
            }
            set
            {
                ReportPropertyChanging("ctl_Field_Name");
                _ctl_Field_Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_Field_Name");
            }
        }
        private string _ctl_Field_Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool ctl_Field_IsData
        {
            get
            {
                return _ctl_Field_IsData;
            }
            set
            {
                ReportPropertyChanging("ctl_Field_IsData");
                _ctl_Field_IsData = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_Field_IsData");
            }
        }
        private bool _ctl_Field_IsData;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool ctl_Field_IsCustomer
        {
            get
            {
                return _ctl_Field_IsCustomer;
            }
            set
            {
                ReportPropertyChanging("ctl_Field_IsCustomer");
                _ctl_Field_IsCustomer = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_Field_IsCustomer");
            }
        }
        private bool _ctl_Field_IsCustomer;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte ctl_Field_Type
        {
            get
            {
                return _ctl_Field_Type;
            }
            set
            {
                ReportPropertyChanging("ctl_Field_Type");
                _ctl_Field_Type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_Field_Type");
            }
        }
        private byte _ctl_Field_Type;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte ctl_Field_ObjectType
        {
            get
            {
                return _ctl_Field_ObjectType;
            }
            set
            {
                ReportPropertyChanging("ctl_Field_ObjectType");
                _ctl_Field_ObjectType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_Field_ObjectType");
            }
        }
        private byte _ctl_Field_ObjectType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] ctl_Field_Object
        {
            get
            {
                return global::System.Data.Objects.DataClasses.StructuralObject.GetValidValue(_ctl_Field_Object);
            }
            set
            {
                ReportPropertyChanging("ctl_Field_Object");
                _ctl_Field_Object = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_Field_Object");
            }
        }
        private byte[] _ctl_Field_Object;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_Field_Caption
        {
            get
            {
                return _ctl_Field_Caption;
            }
            set
            {
                ReportPropertyChanging("ctl_Field_Caption");
                _ctl_Field_Caption = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_Field_Caption");
            }
        }
        private string _ctl_Field_Caption;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ctl_Field_RowVersion
        {
            get
            {
                return _ctl_Field_RowVersion;
            }
            set
            {
                ReportPropertyChanging("ctl_Field_RowVersion");
                _ctl_Field_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_Field_RowVersion");
            }
        }
        private int _ctl_Field_RowVersion;

        #endregion
    

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_FormField_ctl_Field", "ctl_FormField")]
        public global::System.Data.Objects.DataClasses.EntityCollection<ctl_FormField> ctl_FormField
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ctl_FormField>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Field", "ctl_FormField");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ctl_FormField>("Rendanix_ERPModel.FK_ctl_FormField_ctl_Field", "ctl_FormField", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_Desktop")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class ctl_Desktop : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ctl_Desktop object.
        /// </summary>
        /// <param name="ctl_Desktop_Id">Initial value of the ctl_Desktop_Id property.</param>
        /// <param name="ctl_DesktopGroup_Id">Initial value of the ctl_DesktopGroup_Id property.</param>
        /// <param name="ctl_MenuItems_Id">Initial value of the ctl_MenuItems_Id property.</param>
        /// <param name="gnr_Office_Id">Initial value of the gnr_Office_Id property.</param>
        /// <param name="userId">Initial value of the UserId property.</param>
        /// <param name="ctl_Desktop_Order">Initial value of the ctl_Desktop_Order property.</param>
        /// <param name="ctl_Desktop_RowVersion">Initial value of the ctl_Desktop_RowVersion property.</param>
        public static ctl_Desktop Createctl_Desktop(long ctl_Desktop_Id, long ctl_DesktopGroup_Id, long ctl_MenuItems_Id, long gnr_Office_Id, global::System.Guid userId, int ctl_Desktop_Order, int ctl_Desktop_RowVersion)
        {
            ctl_Desktop ctl_Desktop = new ctl_Desktop();
            ctl_Desktop.ctl_Desktop_Id = ctl_Desktop_Id;
            ctl_Desktop.ctl_DesktopGroup_Id = ctl_DesktopGroup_Id;
            ctl_Desktop.ctl_MenuItems_Id = ctl_MenuItems_Id;
            ctl_Desktop.gnr_Office_Id = gnr_Office_Id;
            ctl_Desktop.UserId = userId;
            ctl_Desktop.ctl_Desktop_Order = ctl_Desktop_Order;
            ctl_Desktop.ctl_Desktop_RowVersion = ctl_Desktop_RowVersion;
            return ctl_Desktop;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ctl_Desktop_Id
        {
            get
            {
                return _ctl_Desktop_Id;
            }
            set
            {
                if (_ctl_Desktop_Id != value)
                {
                    ReportPropertyChanging("ctl_Desktop_Id");
                    _ctl_Desktop_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctl_Desktop_Id");
                }
            }
        }
        private long _ctl_Desktop_Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ctl_DesktopGroup_Id
        {
            get
            {
                return _ctl_DesktopGroup_Id;
            }
            set
            {
                ReportPropertyChanging("ctl_DesktopGroup_Id");
                _ctl_DesktopGroup_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_DesktopGroup_Id");
            }
        }
        private long _ctl_DesktopGroup_Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ctl_MenuItems_Id
        {
            get
            {
                return _ctl_MenuItems_Id;
            }
            set
            {
                ReportPropertyChanging("ctl_MenuItems_Id");
                _ctl_MenuItems_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_MenuItems_Id");
            }
        }
        private long _ctl_MenuItems_Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long gnr_Office_Id
        {
            get
            {
                return _gnr_Office_Id;
            }
            set
            {
                ReportPropertyChanging("gnr_Office_Id");
                _gnr_Office_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gnr_Office_Id");
            }
        }
        private long _gnr_Office_Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                ReportPropertyChanging("UserId");
                _UserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserId");
            }
        }
        private global::System.Guid _UserId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ctl_Desktop_Order
        {
            get
            {
                return _ctl_Desktop_Order;
            }
            set
            {
                ReportPropertyChanging("ctl_Desktop_Order");
                _ctl_Desktop_Order = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_Desktop_Order");
            }
        }
        private int _ctl_Desktop_Order;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ctl_Desktop_RowVersion
        {
            get
            {
                return _ctl_Desktop_RowVersion;
            }
            set
            {
                ReportPropertyChanging("ctl_Desktop_RowVersion");
                _ctl_Desktop_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_Desktop_RowVersion");
            }
        }
        private int _ctl_Desktop_RowVersion;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_Desktop_BackgroundColor
        {
            get
            {
                return _ctl_Desktop_BackgroundColor;
            }
            set
            {
                ReportPropertyChanging("ctl_Desktop_BackgroundColor");
                _ctl_Desktop_BackgroundColor = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ctl_Desktop_BackgroundColor");
            }
        }
        private string _ctl_Desktop_BackgroundColor;

        #endregion

    

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_Desktop_ctl_DesktopGroup", "ctl_DesktopGroup")]
        public ctl_DesktopGroup ctl_DesktopGroup
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_DesktopGroup>("Rendanix_ERPModel.FK_ctl_Desktop_ctl_DesktopGroup", "ctl_DesktopGroup").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_DesktopGroup>("Rendanix_ERPModel.FK_ctl_Desktop_ctl_DesktopGroup", "ctl_DesktopGroup").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<ctl_DesktopGroup> ctl_DesktopGroupReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ctl_DesktopGroup>("Rendanix_ERPModel.FK_ctl_Desktop_ctl_DesktopGroup", "ctl_DesktopGroup");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ctl_DesktopGroup>("Rendanix_ERPModel.FK_ctl_Desktop_ctl_DesktopGroup", "ctl_DesktopGroup", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="ctl_DesktopGroup")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class ctl_DesktopGroup : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ctl_DesktopGroup object.
        /// </summary>
        /// <param name="ctl_DesktopGroup_Id">Initial value of the ctl_DesktopGroup_Id property.</param>
        /// <param name="ctl_DesktopGroup_Name">Initial value of the ctl_DesktopGroup_Name property.</param>
        /// <param name="ctl_DesktopGroup_Order">Initial value of the ctl_DesktopGroup_Order property.</param>
        /// <param name="ctl_DesktopGroup_RowVersion">Initial value of the ctl_DesktopGroup_RowVersion property.</param>
        public static ctl_DesktopGroup Createctl_DesktopGroup(long ctl_DesktopGroup_Id, string ctl_DesktopGroup_Name, int ctl_DesktopGroup_Order, int ctl_DesktopGroup_RowVersion)
        {
            ctl_DesktopGroup ctl_DesktopGroup = new ctl_DesktopGroup();
            ctl_DesktopGroup.ctl_DesktopGroup_Id = ctl_DesktopGroup_Id;
            ctl_DesktopGroup.ctl_DesktopGroup_Name = ctl_DesktopGroup_Name;
            ctl_DesktopGroup.ctl_DesktopGroup_Order = ctl_DesktopGroup_Order;
            ctl_DesktopGroup.ctl_DesktopGroup_RowVersion = ctl_DesktopGroup_RowVersion;
            return ctl_DesktopGroup;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ctl_DesktopGroup_Id
        {
            get
            {
                return _ctl_DesktopGroup_Id;
            }
            set
            {
                if (_ctl_DesktopGroup_Id != value)
                {
                    ReportPropertyChanging("ctl_DesktopGroup_Id");
                    _ctl_DesktopGroup_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ctl_DesktopGroup_Id");
                }
            }
        }
        private long _ctl_DesktopGroup_Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ctl_DesktopGroup_Name
        {
            get
            {
                return _ctl_DesktopGroup_Name;
            }
            set
            {
                ReportPropertyChanging("ctl_DesktopGroup_Name");
                _ctl_DesktopGroup_Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ctl_DesktopGroup_Name");
            }
        }
        private string _ctl_DesktopGroup_Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> ctl_DesktopGroup_Parent
        {
            get
            {
                return _ctl_DesktopGroup_Parent;
            }
            set
            {
                ReportPropertyChanging("ctl_DesktopGroup_Parent");
                _ctl_DesktopGroup_Parent = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_DesktopGroup_Parent");
            }
        }
        private global::System.Nullable<long> _ctl_DesktopGroup_Parent;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ctl_DesktopGroup_Order
        {
            get
            {
                return _ctl_DesktopGroup_Order;
            }
            set
            {
                ReportPropertyChanging("ctl_DesktopGroup_Order");
                _ctl_DesktopGroup_Order = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_DesktopGroup_Order");
            }
        }
        private int _ctl_DesktopGroup_Order;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ctl_DesktopGroup_RowVersion
        {
            get
            {
                return _ctl_DesktopGroup_RowVersion;
            }
            set
            {
                ReportPropertyChanging("ctl_DesktopGroup_RowVersion");
                _ctl_DesktopGroup_RowVersion = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ctl_DesktopGroup_RowVersion");
            }
        }
        private int _ctl_DesktopGroup_RowVersion;

        #endregion
    

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("Rendanix_ERPModel", "FK_ctl_Desktop_ctl_DesktopGroup", "ctl_Desktop")]
        public global::System.Data.Objects.DataClasses.EntityCollection<ctl_Desktop> ctl_Desktop
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ctl_Desktop>("Rendanix_ERPModel.FK_ctl_Desktop_ctl_DesktopGroup", "ctl_Desktop");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ctl_Desktop>("Rendanix_ERPModel.FK_ctl_Desktop_ctl_DesktopGroup", "ctl_Desktop", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="Rendanix_ERPModel", Name="acc_VoucherIntegeration")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class acc_VoucherIntegeration : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new acc_VoucherIntegeration object.
        /// </summary>
        /// <param name="acc_VoucherIntegeration_Id">Initial value of the acc_VoucherIntegeration_Id property.</param>
        public static acc_VoucherIntegeration Createacc_VoucherIntegeration(long acc_VoucherIntegeration_Id)
        {
            acc_VoucherIntegeration acc_VoucherIntegeration = new acc_VoucherIntegeration();
            acc_VoucherIntegeration.acc_VoucherIntegeration_Id = acc_VoucherIntegeration_Id;
            return acc_VoucherIntegeration;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long acc_VoucherIntegeration_Id
        {
            get
            {
                return _acc_VoucherIntegeration_Id;
            }
            set
            {
                if (_acc_VoucherIntegeration_Id != value)
                {
                    ReportPropertyChanging("acc_VoucherIntegeration_Id");
                    _acc_VoucherIntegeration_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("acc_VoucherIntegeration_Id");
                }
            }
        }
        private long _acc_VoucherIntegeration_Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> acc_Voucher_Id
        {
            get
            {
                return _acc_Voucher_Id;
            }
            set
            {
                ReportPropertyChanging("acc_Voucher_Id");
                _acc_Voucher_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("acc_Voucher_Id");
            }
        }
        private global::System.Nullable<long> _acc_Voucher_Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> acc_VoucherIntegeration_TransactionId
        {
            get
            {
                return _acc_VoucherIntegeration_TransactionId;
            }
            set
            {
                ReportPropertyChanging("acc_VoucherIntegeration_TransactionId");
                _acc_VoucherIntegeration_TransactionId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("acc_VoucherIntegeration_TransactionId");
            }
        }
        private global::System.Nullable<long> _acc_VoucherIntegeration_TransactionId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string acc_VoucherIntegeration_TransactionType
        {
            get
            {
                return _acc_VoucherIntegeration_TransactionType;
            }
            set
            {
                ReportPropertyChanging("acc_VoucherIntegeration_TransactionType");
                _acc_VoucherIntegeration_TransactionType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("acc_VoucherIntegeration_TransactionType");
            }
        }
        private string _acc_VoucherIntegeration_TransactionType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> acc_VoucherIntegeration_TransactionSystemId
        {
            get
            {
                return _acc_VoucherIntegeration_TransactionSystemId;
            }
            set
            {
                ReportPropertyChanging("acc_VoucherIntegeration_TransactionSystemId");
                _acc_VoucherIntegeration_TransactionSystemId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("acc_VoucherIntegeration_TransactionSystemId");
            }
        }
        private global::System.Nullable<long> _acc_VoucherIntegeration_TransactionSystemId;

        #endregion
    

    }

    #endregion
    
}
