namespace Common.sec.SecurityRepository
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [KnownType(typeof(Role))]
    [KnownType(typeof(User))]
    [KnownType(typeof(Group))]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="Actor")]
    public abstract class Actor : EntityObject
    {

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public System.Guid ActorID
        {
            get
            {
                return _ActorID;
            }
            set
            {
                if (_ActorID != value)
                {
                    ReportPropertyChanging("ActorID");
                    _ActorID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ActorID");
                }
            }
        }
        private System.Guid _ActorID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
            }
        }
        private string _Description;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string QualifiedName
        {
            get
            {
                return _QualifiedName;
            }
            set
            {
                ReportPropertyChanging("QualifiedName");
                _QualifiedName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("QualifiedName");
            }
        }
        private string _QualifiedName;

        #endregion

        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_Permission_Actor", "Permission")]
        public EntityCollection<Permission> Permissions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Permission>("SecurityRepositoryModel.FK_Permission_Actor", "Permission");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Permission>("SecurityRepositoryModel.FK_Permission_Actor", "Permission", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_ActorReference_ActorTo", "ActorReference")]
        public EntityCollection<Assignment> Parents
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Assignment>("SecurityRepositoryModel.FK_ActorReference_ActorTo", "ActorReference");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Assignment>("SecurityRepositoryModel.FK_ActorReference_ActorTo", "ActorReference", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "ActorAssignment", "Assignment")]
        public EntityCollection<Assignment> Childs
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Assignment>("SecurityRepositoryModel.ActorAssignment", "Assignment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Assignment>("SecurityRepositoryModel.ActorAssignment", "Assignment", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_ScopeBehalf_Delegator_Actor", "ScopeBehalf")]
        public EntityCollection<ScopeBehalf> ScopeBehalfDelegator
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ScopeBehalf>("SecurityRepositoryModel.FK_ScopeBehalf_Delegator_Actor", "ScopeBehalf");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ScopeBehalf>("SecurityRepositoryModel.FK_ScopeBehalf_Delegator_Actor", "ScopeBehalf", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_ScopeBehalf_Owner_Actor", "ScopeBehalf")]
        public EntityCollection<ScopeBehalf> ScopeBehalfOwner
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ScopeBehalf>("SecurityRepositoryModel.FK_ScopeBehalf_Owner_Actor", "ScopeBehalf");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ScopeBehalf>("SecurityRepositoryModel.FK_ScopeBehalf_Owner_Actor", "ScopeBehalf", value);
                }
            }
        }

        #endregion

    }
    
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="Application")]
    public class Application : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Application object.
        /// </summary>
        /// <param name="applicationID">Initial value of the ApplicationID property.</param>
        /// <param name="namespace">Initial value of the Namespace property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="version">Initial value of the Version property.</param>
        public static Application CreateApplication(global::System.Int32 applicationID, global::System.String @namespace, global::System.String name, global::System.String version)
        {
            Application application = new Application();
            application.ApplicationID = applicationID;
            application.Namespace = @namespace;
            application.Name = name;
            application.Version = version;
            return application;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ApplicationID
        {
            get
            {
                return _ApplicationID;
            }
            set
            {
                if (_ApplicationID != value)
                {
                    ReportPropertyChanging("ApplicationID");
                    _ApplicationID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ApplicationID");
                }
            }
        }
        private global::System.Int32 _ApplicationID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Namespace
        {
            get
            {
                return _Namespace;
            }
            set
            {
                ReportPropertyChanging("Namespace");
                _Namespace = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Namespace");
            }
        }
        private global::System.String _Namespace;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Version
        {
            get
            {
                return _Version;
            }
            set
            {
                ReportPropertyChanging("Version");
                _Version = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Version");
            }
        }
        private global::System.String _Version;

        #endregion

        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_Resource_Application", "Resource")]
        public EntityCollection<Resource> Resources
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Resource>("SecurityRepositoryModel.FK_Resource_Application", "Resource");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Resource>("SecurityRepositoryModel.FK_Resource_Application", "Resource", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_Scope_Application", "Scope")]
        public EntityCollection<Scope> Scopes
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Scope>("SecurityRepositoryModel.FK_Scope_Application", "Scope");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Scope>("SecurityRepositoryModel.FK_Scope_Application", "Scope", value);
                }
            }
        }

        #endregion

    }

    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="Assignment")]
    public class Assignment : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Assignment object.
        /// </summary>
        /// <param name="actorReferenceID">Initial value of the ActorReferenceID property.</param>
        public static Assignment CreateAssignment(global::System.Int32 actorReferenceID)
        {
            Assignment assignment = new Assignment();
            assignment.ActorReferenceID = actorReferenceID;
            return assignment;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ActorReferenceID
        {
            get
            {
                return _ActorReferenceID;
            }
            set
            {
                if (_ActorReferenceID != value)
                {
                    ReportPropertyChanging("ActorReferenceID");
                    _ActorReferenceID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ActorReferenceID");
                }
            }
        }
        private global::System.Int32 _ActorReferenceID;

        #endregion

        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_ActorReference_ActorTo", "Actor")]
        public Actor Child
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Actor>("SecurityRepositoryModel.FK_ActorReference_ActorTo", "Actor").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Actor>("SecurityRepositoryModel.FK_ActorReference_ActorTo", "Actor").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Actor> ChildReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Actor>("SecurityRepositoryModel.FK_ActorReference_ActorTo", "Actor");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Actor>("SecurityRepositoryModel.FK_ActorReference_ActorTo", "Actor", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_ActorReference_Scope", "Scope")]
        public Scope Scope
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Scope>("SecurityRepositoryModel.FK_ActorReference_Scope", "Scope").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Scope>("SecurityRepositoryModel.FK_ActorReference_Scope", "Scope").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Scope> ScopeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Scope>("SecurityRepositoryModel.FK_ActorReference_Scope", "Scope");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Scope>("SecurityRepositoryModel.FK_ActorReference_Scope", "Scope", value);
                }
            }
        }
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "ActorAssignment", "Actor")]
        public Actor Parent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Actor>("SecurityRepositoryModel.ActorAssignment", "Actor").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Actor>("SecurityRepositoryModel.ActorAssignment", "Actor").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Actor> ParentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Actor>("SecurityRepositoryModel.ActorAssignment", "Actor");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Actor>("SecurityRepositoryModel.ActorAssignment", "Actor", value);
                }
            }
        }

        #endregion

    }

    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="Class")]
    public class Class : Resource
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Class object.
        /// </summary>
        /// <param name="resourceID">Initial value of the ResourceID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static Class CreateClass(global::System.Int32 resourceID, global::System.String name)
        {
            Class @class = new Class();
            @class.ResourceID = resourceID;
            @class.Name = name;
            return @class;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Assembly
        {
            get
            {
                return _Assembly;
            }
            set
            {
                ReportPropertyChanging("Assembly");
                _Assembly = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Assembly");
            }
        }
        private global::System.String _Assembly;

        #endregion

    }
    
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="Condition")]
    public class Condition : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Condition object.
        /// </summary>
        /// <param name="conditionID">Initial value of the ConditionID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="content">Initial value of the Content property.</param>
        /// <param name="type">Initial value of the Type property.</param>
        /// <param name="version">Initial value of the Version property.</param>
        /// <param name="operator">Initial value of the Operator property.</param>
        public static Condition CreateCondition(global::System.Guid conditionID, global::System.String name, global::System.String content, global::System.Int16 type, global::System.String version, global::System.Int16 @operator)
        {
            Condition condition = new Condition();
            condition.ConditionID = conditionID;
            condition.Name = name;
            condition.Content = content;
            condition.Type = type;
            condition.Version = version;
            condition.Operator = @operator;
            return condition;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid ConditionID
        {
            get
            {
                return _ConditionID;
            }
            set
            {
                if (_ConditionID != value)
                {
                    ReportPropertyChanging("ConditionID");
                    _ConditionID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ConditionID");
                }
            }
        }
        private global::System.Guid _ConditionID;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Content
        {
            get
            {
                return _Content;
            }
            set
            {
                ReportPropertyChanging("Content");
                _Content = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Content");
            }
        }
        private global::System.String _Content;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 Type
        {
            get
            {
                return _Type;
            }
            set
            {
                ReportPropertyChanging("Type");
                _Type = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Type");
            }
        }
        private global::System.Int16 _Type;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Version
        {
            get
            {
                return _Version;
            }
            set
            {
                ReportPropertyChanging("Version");
                _Version = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Version");
            }
        }
        private global::System.String _Version;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 Operator
        {
            get
            {
                return _Operator;
            }
            set
            {
                ReportPropertyChanging("Operator");
                _Operator = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Operator");
            }
        }
        private global::System.Int16 _Operator;

        #endregion

        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_Permission_Condition", "Permission")]
        public EntityCollection<Permission> Permission
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Permission>("SecurityRepositoryModel.FK_Permission_Condition", "Permission");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Permission>("SecurityRepositoryModel.FK_Permission_Condition", "Permission", value);
                }
            }
        }

        #endregion

    }
    
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="gnr_Office")]
    public class gnr_Office : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new gnr_Office object.
        /// </summary>
        /// <param name="gnr_Office_Id">Initial value of the gnr_Office_Id property.</param>
        /// <param name="gnr_Company_Id">Initial value of the gnr_Company_Id property.</param>
        /// <param name="gnr_Office_IsMain">Initial value of the gnr_Office_IsMain property.</param>
        /// <param name="gnr_Office_InternalId">Initial value of the gnr_Office_InternalId property.</param>
        /// <param name="gnr_Office_RowVersion">Initial value of the gnr_Office_RowVersion property.</param>
        public static gnr_Office Creategnr_Office(global::System.Int64 gnr_Office_Id, global::System.Int64 gnr_Company_Id, global::System.Boolean gnr_Office_IsMain, global::System.Int32 gnr_Office_InternalId, global::System.Int32 gnr_Office_RowVersion)
        {
            gnr_Office gnr_Office = new gnr_Office();
            gnr_Office.gnr_Office_Id = gnr_Office_Id;
            gnr_Office.gnr_Company_Id = gnr_Company_Id;
            gnr_Office.gnr_Office_IsMain = gnr_Office_IsMain;
            gnr_Office.gnr_Office_InternalId = gnr_Office_InternalId;
            gnr_Office.gnr_Office_RowVersion = gnr_Office_RowVersion;
            return gnr_Office;
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 gnr_Office_Id
        {
            get
            {
                return _gnr_Office_Id;
            }
            set
            {
                if (_gnr_Office_Id != value)
                {
                    ReportPropertyChanging("gnr_Office_Id");
                    _gnr_Office_Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("gnr_Office_Id");
                }
            }
        }
        private global::System.Int64 _gnr_Office_Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 gnr_Company_Id
        {
            get
            {
                return _gnr_Company_Id;
            }
            set
            {
                ReportPropertyChanging("gnr_Company_Id");
                _gnr_Company_Id = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gnr_Company_Id");
            }
        }
        private global::System.Int64 _gnr_Company_Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String gnr_Office_Name
        {
            get
            {
                return _gnr_Office_Name;
            }
            set
            {
                ReportPropertyChanging("gnr_Office_Name");
                _gnr_Office_Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("gnr_Office_Name");
            }
        }
        private global::System.String _gnr_Office_Name;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String gnr_Office_Code
        {
            get
            {
                return _gnr_Office_Code;
            }
            set
            {
                ReportPropertyChanging("gnr_Office_Code");
                _gnr_Office_Code = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("gnr_Office_Code");
            }
        }
        private global::System.String _gnr_Office_Code;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean gnr_Office_IsMain
        {
            get
            {
                return _gnr_Office_IsMain;
            }
            set
            {
                ReportPropertyChanging("gnr_Office_IsMain");
                _gnr_Office_IsMain = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gnr_Office_IsMain");
            }
        }
        private global::System.Boolean _gnr_Office_IsMain;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String gnr_Office_Address
        {
            get
            {
                return _gnr_Office_Address;
            }
            set
            {
                ReportPropertyChanging("gnr_Office_Address");
                _gnr_Office_Address = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("gnr_Office_Address");
            }
        }
        private global::System.String _gnr_Office_Address;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gnr_Office_InternalId
        {
            get
            {
                return _gnr_Office_InternalId;
            }
            set
            {
                ReportPropertyChanging("gnr_Office_InternalId");
                _gnr_Office_InternalId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gnr_Office_InternalId");
            }
        }
        private global::System.Int32 _gnr_Office_InternalId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 gnr_Office_RowVersion
        {
            get
            {
                return _gnr_Office_RowVersion;
            }
            set
            {
                ReportPropertyChanging("gnr_Office_RowVersion");
                _gnr_Office_RowVersion = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gnr_Office_RowVersion");
            }
        }
        private global::System.Int32 _gnr_Office_RowVersion;

        #endregion

    }

    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="Group")]
    public class Group : Actor
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Group object.
        /// </summary>
        /// <param name="actorID">Initial value of the ActorID property.</param>
        public static Group CreateGroup(global::System.Guid actorID)
        {
            Group group = new Group();
            group.ActorID = actorID;
            return group;
        }

        #endregion

    }
}
