using System;

namespace Common.sec.SecurityRepository
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(global::Common.sec.SecurityRepository.ScopeBehalf))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="Scope")]
    public partial class Scope : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Scope object.
        /// </summary>
        /// <param name="scopeID">Initial value of the ScopeID property.</param>
        /// <param name="qualifiedName">Initial value of the QualifiedName property.</param>
        public static Scope CreateScope(int scopeID, global::System.String qualifiedName)
        {
            Scope scope = new Scope();
            scope.ScopeID = scopeID;
            scope.QualifiedName = qualifiedName;
            return scope;
        }

        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ScopeID
        {
            get
            {
                return _ScopeID;
            }
            set
            {
                if (_ScopeID != value)
                {
                    OnScopeIDChanging(value);
                    ReportPropertyChanging("ScopeID");
                    _ScopeID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ScopeID");
                    OnScopeIDChanged();
                }
            }
        }
        private global::System.Int32 _ScopeID;
        partial void OnScopeIDChanging(global::System.Int32 value);
        partial void OnScopeIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Title
        {
            get
            {
                return _Title;
            }
            set
            {
                OnTitleChanging(value);
                ReportPropertyChanging("Title");
                _Title = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Title");
                OnTitleChanged();
            }
        }
        private global::System.String _Title = default(global::System.String);
        partial void OnTitleChanging(global::System.String value);
        partial void OnTitleChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                _Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private global::System.String _Description = default(global::System.String);
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String QualifiedName
        {
            get
            {
                return _QualifiedName;
            }
            set
            {
                OnQualifiedNameChanging(value);
                ReportPropertyChanging("QualifiedName");
                _QualifiedName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("QualifiedName");
                OnQualifiedNameChanged();
            }
        }
        private global::System.String _QualifiedName;
        partial void OnQualifiedNameChanging(global::System.String value);
        partial void OnQualifiedNameChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "RoleScope", "Role")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Role> Roles
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Role>("SecurityRepositoryModel.RoleScope", "Role");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Role>("SecurityRepositoryModel.RoleScope", "Role", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_Scope_Application", "Application")]
        public global::Common.sec.SecurityRepository.Application Application
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.Application>("SecurityRepositoryModel.FK_Scope_Application", "Application").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.Application>("SecurityRepositoryModel.FK_Scope_Application", "Application").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Common.sec.SecurityRepository.Application> ApplicationReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.Application>("SecurityRepositoryModel.FK_Scope_Application", "Application");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Common.sec.SecurityRepository.Application>("SecurityRepositoryModel.FK_Scope_Application", "Application", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_Task_Scope", "Task")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Task> Tasks
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Task>("SecurityRepositoryModel.FK_Task_Scope", "Task");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Task>("SecurityRepositoryModel.FK_Task_Scope", "Task", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_Permission_Scope", "Permission")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Permission> Permission
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Permission>("SecurityRepositoryModel.FK_Permission_Scope", "Permission");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Permission>("SecurityRepositoryModel.FK_Permission_Scope", "Permission", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_ActorReference_Scope", "ActorReference")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Assignment> ActorReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Assignment>("SecurityRepositoryModel.FK_ActorReference_Scope", "ActorReference");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Assignment>("SecurityRepositoryModel.FK_ActorReference_Scope", "ActorReference", value);
                }
            }
        }

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="ScopeBehalf")]
    public partial class ScopeBehalf : Scope
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new ScopeBehalf object.
        /// </summary>
        /// <param name="scopeID">Initial value of the ScopeID property.</param>
        /// <param name="qualifiedName">Initial value of the QualifiedName property.</param>
        /// <param name="date">Initial value of the Date property.</param>
        public static ScopeBehalf CreateScopeBehalf(int scopeID, global::System.String qualifiedName, global::System.DateTime date)
        {
            ScopeBehalf scopeBehalf = new ScopeBehalf();
            scopeBehalf.ScopeID = scopeID;
            scopeBehalf.QualifiedName = qualifiedName;
            scopeBehalf.Date = date;
            return scopeBehalf;
        }

        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                OnDateChanging(value);
                ReportPropertyChanging("Date");
                _Date = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Date");
                OnDateChanged();
            }
        }
        private global::System.DateTime _Date;
        partial void OnDateChanging(global::System.DateTime value);
        partial void OnDateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ValidTo
        {
            get
            {
                return _ValidTo;
            }
            set
            {
                OnValidToChanging(value);
                ReportPropertyChanging("ValidTo");
                _ValidTo = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ValidTo");
                OnValidToChanged();
            }
        }
        private global::System.String _ValidTo = default(global::System.String);
        partial void OnValidToChanging(global::System.String value);
        partial void OnValidToChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_ScopeBehalf_Delegator_Actor", "Actor")]
        public global::Common.sec.SecurityRepository.Actor Delegator
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.Actor>("SecurityRepositoryModel.FK_ScopeBehalf_Delegator_Actor", "Actor").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.Actor>("SecurityRepositoryModel.FK_ScopeBehalf_Delegator_Actor", "Actor").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Common.sec.SecurityRepository.Actor> DelegatorReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.Actor>("SecurityRepositoryModel.FK_ScopeBehalf_Delegator_Actor", "Actor");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Common.sec.SecurityRepository.Actor>("SecurityRepositoryModel.FK_ScopeBehalf_Delegator_Actor", "Actor", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_ScopeBehalf_Owner_Actor", "Actor")]
        public global::Common.sec.SecurityRepository.Actor Owner
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.Actor>("SecurityRepositoryModel.FK_ScopeBehalf_Owner_Actor", "Actor").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.Actor>("SecurityRepositoryModel.FK_ScopeBehalf_Owner_Actor", "Actor").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Common.sec.SecurityRepository.Actor> OwnerReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.Actor>("SecurityRepositoryModel.FK_ScopeBehalf_Owner_Actor", "Actor");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Common.sec.SecurityRepository.Actor>("SecurityRepositoryModel.FK_ScopeBehalf_Owner_Actor", "Actor", value);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="sec_LoginHistory")]
    public partial class sec_LoginHistory : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new sec_LoginHistory object.
        /// </summary>
        /// <param name="sec_loginHistory_Id">Initial value of the sec_loginHistory_Id property.</param>
        /// <param name="sec_loginHistory_Time">Initial value of the sec_loginHistory_Time property.</param>
        /// <param name="sec_loginHistory_UserName">Initial value of the sec_loginHistory_UserName property.</param>
        public static sec_LoginHistory Createsec_LoginHistory(global::System.Int64 sec_loginHistory_Id, global::System.DateTime sec_loginHistory_Time, global::System.String sec_loginHistory_UserName)
        {
            sec_LoginHistory sec_LoginHistory = new sec_LoginHistory();
            sec_LoginHistory.sec_loginHistory_Id = sec_loginHistory_Id;
            sec_LoginHistory.sec_loginHistory_Time = sec_loginHistory_Time;
            sec_LoginHistory.sec_loginHistory_UserName = sec_loginHistory_UserName;
            return sec_LoginHistory;
        }

        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 sec_loginHistory_Id
        {
            get
            {
                return _sec_loginHistory_Id;
            }
            set
            {
                if (_sec_loginHistory_Id != value)
                {
                    Onsec_loginHistory_IdChanging(value);
                    ReportPropertyChanging("sec_loginHistory_Id");
                    _sec_loginHistory_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("sec_loginHistory_Id");
                    Onsec_loginHistory_IdChanged();
                }
            }
        }
        private global::System.Int64 _sec_loginHistory_Id;
        partial void Onsec_loginHistory_IdChanging(global::System.Int64 value);
        partial void Onsec_loginHistory_IdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime sec_loginHistory_Time
        {
            get
            {
                return _sec_loginHistory_Time;
            }
            set
            {
                Onsec_loginHistory_TimeChanging(value);
                ReportPropertyChanging("sec_loginHistory_Time");
                _sec_loginHistory_Time = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sec_loginHistory_Time");
                Onsec_loginHistory_TimeChanged();
            }
        }
        private global::System.DateTime _sec_loginHistory_Time;
        partial void Onsec_loginHistory_TimeChanging(global::System.DateTime value);
        partial void Onsec_loginHistory_TimeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_loginHistory_Ip
        {
            get
            {
                return _sec_loginHistory_Ip;
            }
            set
            {
                Onsec_loginHistory_IpChanging(value);
                ReportPropertyChanging("sec_loginHistory_Ip");
                _sec_loginHistory_Ip = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_loginHistory_Ip");
                Onsec_loginHistory_IpChanged();
            }
        }
        private global::System.String _sec_loginHistory_Ip = default(global::System.String);
        partial void Onsec_loginHistory_IpChanging(global::System.String value);
        partial void Onsec_loginHistory_IpChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_loginHistory_UserName
        {
            get
            {
                return _sec_loginHistory_UserName;
            }
            set
            {
                Onsec_loginHistory_UserNameChanging(value);
                ReportPropertyChanging("sec_loginHistory_UserName");
                _sec_loginHistory_UserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("sec_loginHistory_UserName");
                Onsec_loginHistory_UserNameChanged();
            }
        }
        private global::System.String _sec_loginHistory_UserName;
        partial void Onsec_loginHistory_UserNameChanging(global::System.String value);
        partial void Onsec_loginHistory_UserNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> sec_loginHistory_State
        {
            get
            {
                return _sec_loginHistory_State;
            }
            set
            {
                Onsec_loginHistory_StateChanging(value);
                ReportPropertyChanging("sec_loginHistory_State");
                _sec_loginHistory_State = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sec_loginHistory_State");
                Onsec_loginHistory_StateChanged();
            }
        }
        private Nullable<global::System.Int32> _sec_loginHistory_State;
        partial void Onsec_loginHistory_StateChanging(Nullable<global::System.Int32> value);
        partial void Onsec_loginHistory_StateChanged();

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="sec_PasswordHistory")]
    public partial class sec_PasswordHistory : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new sec_PasswordHistory object.
        /// </summary>
        /// <param name="sec_passwordHistory_Id">Initial value of the sec_passwordHistory_Id property.</param>
        /// <param name="sec_password">Initial value of the sec_password property.</param>
        /// <param name="sec_password_date">Initial value of the sec_password_date property.</param>
        public static sec_PasswordHistory Createsec_PasswordHistory(global::System.Int64 sec_passwordHistory_Id, global::System.String sec_password, global::System.DateTime sec_password_date)
        {
            sec_PasswordHistory sec_PasswordHistory = new sec_PasswordHistory();
            sec_PasswordHistory.sec_passwordHistory_Id = sec_passwordHistory_Id;
            sec_PasswordHistory.sec_password = sec_password;
            sec_PasswordHistory.sec_password_date = sec_password_date;
            return sec_PasswordHistory;
        }

        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 sec_passwordHistory_Id
        {
            get
            {
                return _sec_passwordHistory_Id;
            }
            set
            {
                if (_sec_passwordHistory_Id != value)
                {
                    Onsec_passwordHistory_IdChanging(value);
                    ReportPropertyChanging("sec_passwordHistory_Id");
                    _sec_passwordHistory_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("sec_passwordHistory_Id");
                    Onsec_passwordHistory_IdChanged();
                }
            }
        }
        private global::System.Int64 _sec_passwordHistory_Id;
        partial void Onsec_passwordHistory_IdChanging(global::System.Int64 value);
        partial void Onsec_passwordHistory_IdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_password
        {
            get
            {
                return _sec_password;
            }
            set
            {
                Onsec_passwordChanging(value);
                ReportPropertyChanging("sec_password");
                _sec_password = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("sec_password");
                Onsec_passwordChanged();
            }
        }
        private global::System.String _sec_password;
        partial void Onsec_passwordChanging(global::System.String value);
        partial void Onsec_passwordChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime sec_password_date
        {
            get
            {
                return _sec_password_date;
            }
            set
            {
                Onsec_password_dateChanging(value);
                ReportPropertyChanging("sec_password_date");
                _sec_password_date = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sec_password_date");
                Onsec_password_dateChanged();
            }
        }
        private global::System.DateTime _sec_password_date;
        partial void Onsec_password_dateChanging(global::System.DateTime value);
        partial void Onsec_password_dateChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Guid> sec_UserId
        {
            get
            {
                return _sec_UserId;
            }
            set
            {
                Onsec_UserIdChanging(value);
                ReportPropertyChanging("sec_UserId");
                _sec_UserId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sec_UserId");
                Onsec_UserIdChanged();
            }
        }
        private Nullable<global::System.Guid> _sec_UserId;
        partial void Onsec_UserIdChanging(Nullable<global::System.Guid> value);
        partial void Onsec_UserIdChanged();

        #endregion
				/// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_sec_PasswordHistory_User", "User")]
        public global::Common.sec.SecurityRepository.User User
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.User>("SecurityRepositoryModel.FK_sec_PasswordHistory_User", "User").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.User>("SecurityRepositoryModel.FK_sec_PasswordHistory_User", "User").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityReference<global::Common.sec.SecurityRepository.User> UserReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Common.sec.SecurityRepository.User>("SecurityRepositoryModel.FK_sec_PasswordHistory_User", "User");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Common.sec.SecurityRepository.User>("SecurityRepositoryModel.FK_sec_PasswordHistory_User", "User", value);
                }
            }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="sec_PermissionLog")]
    public partial class sec_PermissionLog : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new sec_PermissionLog object.
        /// </summary>
        /// <param name="sec_PermissionLogId">Initial value of the sec_PermissionLogId property.</param>
        public static sec_PermissionLog Createsec_PermissionLog(global::System.Int64 sec_PermissionLogId)
        {
            sec_PermissionLog sec_PermissionLog = new sec_PermissionLog();
            sec_PermissionLog.sec_PermissionLogId = sec_PermissionLogId;
            return sec_PermissionLog;
        }

        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 sec_PermissionLogId
        {
            get
            {
                return _sec_PermissionLogId;
            }
            set
            {
                if (_sec_PermissionLogId != value)
                {
                    Onsec_PermissionLogIdChanging(value);
                    ReportPropertyChanging("sec_PermissionLogId");
                    _sec_PermissionLogId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("sec_PermissionLogId");
                    Onsec_PermissionLogIdChanged();
                }
            }
        }
        private global::System.Int64 _sec_PermissionLogId;
        partial void Onsec_PermissionLogIdChanging(global::System.Int64 value);
        partial void Onsec_PermissionLogIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String PermissionOperator_UserName
        {
            get
            {
                return _PermissionOperator_UserName;
            }
            set
            {
                OnPermissionOperator_UserNameChanging(value);
                ReportPropertyChanging("PermissionOperator_UserName");
                _PermissionOperator_UserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PermissionOperator_UserName");
                OnPermissionOperator_UserNameChanged();
            }
        }
        private global::System.String _PermissionOperator_UserName = default(global::System.String);
        partial void OnPermissionOperator_UserNameChanging(global::System.String value);
        partial void OnPermissionOperator_UserNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> sec_PermissionLog_DateTime
        {
            get
            {
                return _sec_PermissionLog_DateTime;
            }
            set
            {
                Onsec_PermissionLog_DateTimeChanging(value);
                ReportPropertyChanging("sec_PermissionLog_DateTime");
                _sec_PermissionLog_DateTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sec_PermissionLog_DateTime");
                Onsec_PermissionLog_DateTimeChanged();
            }
        }
        private Nullable<global::System.DateTime> _sec_PermissionLog_DateTime;
        partial void Onsec_PermissionLog_DateTimeChanging(Nullable<global::System.DateTime> value);
        partial void Onsec_PermissionLog_DateTimeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_PermissionLog_Address
        {
            get
            {
                return _sec_PermissionLog_Address;
            }
            set
            {
                Onsec_PermissionLog_AddressChanging(value);
                ReportPropertyChanging("sec_PermissionLog_Address");
                _sec_PermissionLog_Address = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_PermissionLog_Address");
                Onsec_PermissionLog_AddressChanged();
            }
        }
        private global::System.String _sec_PermissionLog_Address = default(global::System.String);
        partial void Onsec_PermissionLog_AddressChanging(global::System.String value);
        partial void Onsec_PermissionLog_AddressChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_PermissionLog_ResourceName
        {
            get
            {
                return _sec_PermissionLog_ResourceName;
            }
            set
            {
                Onsec_PermissionLog_ResourceNameChanging(value);
                ReportPropertyChanging("sec_PermissionLog_ResourceName");
                _sec_PermissionLog_ResourceName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_PermissionLog_ResourceName");
                Onsec_PermissionLog_ResourceNameChanged();
            }
        }
        private global::System.String _sec_PermissionLog_ResourceName = default(global::System.String);
        partial void Onsec_PermissionLog_ResourceNameChanging(global::System.String value);
        partial void Onsec_PermissionLog_ResourceNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_PermissionLog_ResourceType
        {
            get
            {
                return _sec_PermissionLog_ResourceType;
            }
            set
            {
                Onsec_PermissionLog_ResourceTypeChanging(value);
                ReportPropertyChanging("sec_PermissionLog_ResourceType");
                _sec_PermissionLog_ResourceType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_PermissionLog_ResourceType");
                Onsec_PermissionLog_ResourceTypeChanged();
            }
        }
        private global::System.String _sec_PermissionLog_ResourceType = default(global::System.String);
        partial void Onsec_PermissionLog_ResourceTypeChanging(global::System.String value);
        partial void Onsec_PermissionLog_ResourceTypeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_PermissionLog_GrantName
        {
            get
            {
                return _sec_PermissionLog_GrantName;
            }
            set
            {
                Onsec_PermissionLog_GrantNameChanging(value);
                ReportPropertyChanging("sec_PermissionLog_GrantName");
                _sec_PermissionLog_GrantName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_PermissionLog_GrantName");
                Onsec_PermissionLog_GrantNameChanged();
            }
        }
        private global::System.String _sec_PermissionLog_GrantName = default(global::System.String);
        partial void Onsec_PermissionLog_GrantNameChanging(global::System.String value);
        partial void Onsec_PermissionLog_GrantNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String PermissionUser_UserName
        {
            get
            {
                return _PermissionUser_UserName;
            }
            set
            {
                OnPermissionUser_UserNameChanging(value);
                ReportPropertyChanging("PermissionUser_UserName");
                _PermissionUser_UserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PermissionUser_UserName");
                OnPermissionUser_UserNameChanged();
            }
        }
        private global::System.String _PermissionUser_UserName = default(global::System.String);
        partial void OnPermissionUser_UserNameChanging(global::System.String value);
        partial void OnPermissionUser_UserNameChanged();

        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="sec_UserLog")]
    public partial class sec_UserLog : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new sec_UserLog object.
        /// </summary>
        /// <param name="sec_UserLog_Id">Initial value of the sec_UserLog_Id property.</param>
        public static sec_UserLog Createsec_UserLog(global::System.Int64 sec_UserLog_Id)
        {
            sec_UserLog sec_UserLog = new sec_UserLog();
            sec_UserLog.sec_UserLog_Id = sec_UserLog_Id;
            return sec_UserLog;
        }

        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int64 sec_UserLog_Id
        {
            get
            {
                return _sec_UserLog_Id;
            }
            set
            {
                if (_sec_UserLog_Id != value)
                {
                    Onsec_UserLog_IdChanging(value);
                    ReportPropertyChanging("sec_UserLog_Id");
                    _sec_UserLog_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("sec_UserLog_Id");
                    Onsec_UserLog_IdChanged();
                }
            }
        }
        private global::System.Int64 _sec_UserLog_Id;
        partial void Onsec_UserLog_IdChanging(global::System.Int64 value);
        partial void Onsec_UserLog_IdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_UserLog_OperatorUserName
        {
            get
            {
                return _sec_UserLog_OperatorUserName;
            }
            set
            {
                Onsec_UserLog_OperatorUserNameChanging(value);
                ReportPropertyChanging("sec_UserLog_OperatorUserName");
                _sec_UserLog_OperatorUserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_UserLog_OperatorUserName");
                Onsec_UserLog_OperatorUserNameChanged();
            }
        }
        private global::System.String _sec_UserLog_OperatorUserName = default(global::System.String);
        partial void Onsec_UserLog_OperatorUserNameChanging(global::System.String value);
        partial void Onsec_UserLog_OperatorUserNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_UserLog_UserName
        {
            get
            {
                return _sec_UserLog_UserName;
            }
            set
            {
                Onsec_UserLog_UserNameChanging(value);
                ReportPropertyChanging("sec_UserLog_UserName");
                _sec_UserLog_UserName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_UserLog_UserName");
                Onsec_UserLog_UserNameChanged();
            }
        }
        private global::System.String _sec_UserLog_UserName = default(global::System.String);
        partial void Onsec_UserLog_UserNameChanging(global::System.String value);
        partial void Onsec_UserLog_UserNameChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_UserLog_MemberType
        {
            get
            {
                return _sec_UserLog_MemberType;
            }
            set
            {
                Onsec_UserLog_MemberTypeChanging(value);
                ReportPropertyChanging("sec_UserLog_MemberType");
                _sec_UserLog_MemberType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_UserLog_MemberType");
                Onsec_UserLog_MemberTypeChanged();
            }
        }
        private global::System.String _sec_UserLog_MemberType = default(global::System.String);
        partial void Onsec_UserLog_MemberTypeChanging(global::System.String value);
        partial void Onsec_UserLog_MemberTypeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> sec_UserLog_DateTime
        {
            get
            {
                return _sec_UserLog_DateTime;
            }
            set
            {
                Onsec_UserLog_DateTimeChanging(value);
                ReportPropertyChanging("sec_UserLog_DateTime");
                _sec_UserLog_DateTime = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("sec_UserLog_DateTime");
                Onsec_UserLog_DateTimeChanged();
            }
        }
        private Nullable<global::System.DateTime> _sec_UserLog_DateTime;
        partial void Onsec_UserLog_DateTimeChanging(Nullable<global::System.DateTime> value);
        partial void Onsec_UserLog_DateTimeChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_UserLog_Address
        {
            get
            {
                return _sec_UserLog_Address;
            }
            set
            {
                Onsec_UserLog_AddressChanging(value);
                ReportPropertyChanging("sec_UserLog_Address");
                _sec_UserLog_Address = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_UserLog_Address");
                Onsec_UserLog_AddressChanged();
            }
        }
        private global::System.String _sec_UserLog_Address = default(global::System.String);
        partial void Onsec_UserLog_AddressChanging(global::System.String value);
        partial void Onsec_UserLog_AddressChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String sec_UserLog_Operation
        {
            get
            {
                return _sec_UserLog_Operation;
            }
            set
            {
                Onsec_UserLog_OperationChanging(value);
                ReportPropertyChanging("sec_UserLog_Operation");
                _sec_UserLog_Operation = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("sec_UserLog_Operation");
                Onsec_UserLog_OperationChanged();
            }
        }
        private global::System.String _sec_UserLog_Operation;
        partial void Onsec_UserLog_OperationChanging(global::System.String value);
        partial void Onsec_UserLog_OperationChanged();

        #endregion
    }

    #endregion
}
