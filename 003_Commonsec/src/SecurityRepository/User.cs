/*
 * User is an Entity Framework entity deriving from Actor and mapped to the User type of
 * SecurityRepositoryModel. It holds account fields such as RegistrationID, Password, IsActive and
 * password-age data. It reaches its UserOffice links and password history through two collections
 * managed by the RelationshipManager. Each scalar setter reports the change to the tracker before
 * and after storing the value. The data contract keeps object references, so a User and its
 * UserOffice rows can serialize even though they point at each other.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.sec.SecurityRepository
{
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="User")]
    [DataContractAttribute(IsReference=true)]
    public class User : Actor
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new User object.
        /// </summary>
        /// <param name="actorID">Initial value of the ActorID property.</param>
        /// <param name="registrationID">Initial value of the RegistrationID property.</param>
        /// <param name="isActive">Initial value of the IsActive property.</param>
        public static User CreateUser(global::System.Guid actorID, global::System.Guid registrationID, global::System.Boolean isActive)
        {
            // The factory sets the non-nullable values this class declares plus the inherited
            // ActorID; every nullable field starts null.
            User user = new User();
            user.ActorID = actorID;
            user.RegistrationID = registrationID;
            user.IsActive = isActive;
            return user;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Required in the model; as a Guid it can never be null, so an unset value is Guid.Empty.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid RegistrationID
        {
            get
            {
                return _RegistrationID;
            }
            set
            {
                // Unlike the key setters, this reports a change even when the same Guid is
                // assigned again.
                ReportPropertyChanging("RegistrationID");
                _RegistrationID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RegistrationID");
            }
        }
        private global::System.Guid _RegistrationID;
    
        /// <summary>
        /// Stored exactly as assigned; this setter does no hashing or checking.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                ReportPropertyChanging("Password");
                // Passing true lets a null Password be stored.
                _Password = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Password");
            }
        }
        private string _Password;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Handler
        {
            get
            {
                return _Handler;
            }
            set
            {
                ReportPropertyChanging("Handler");
                _Handler = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Handler");
            }
        }
        private string _Handler;
    
        /// <summary>
        /// A nullable 64-bit value; the setter passes it through unchanged apart from change
        /// reporting.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> gnr_Person_Id
        {
            get
            {
                return _gnr_Person_Id;
            }
            set
            {
                ReportPropertyChanging("gnr_Person_Id");
                _gnr_Person_Id = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("gnr_Person_Id");
            }
        }
        private Nullable<global::System.Int64> _gnr_Person_Id;
    
        /// <summary>
        /// Non-nullable in the model; it is false until the factory or a setter assigns it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
            }
        }
        private bool _IsActive;
    
        /// <summary>
        /// Nullable timestamp; this setter applies no time zone or kind conversion.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> Password_LastUpdate
        {
            get
            {
                return _Password_LastUpdate;
            }
            set
            {
                ReportPropertyChanging("Password_LastUpdate");
                _Password_LastUpdate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Password_LastUpdate");
            }
        }
        private Nullable<global::System.DateTime> _Password_LastUpdate;
    
        /// <summary>
        /// Null, true and false can all be stored, so callers must treat null separately from
        /// false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> ForceChangePassword
        {
            get
            {
                return _ForceChangePassword;
            }
            set
            {
                ReportPropertyChanging("ForceChangePassword");
                _ForceChangePassword = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ForceChangePassword");
            }
        }
        private Nullable<global::System.Boolean> _ForceChangePassword;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Items in this collection are UserOffice entities whose User reference points back here
        /// over the same FK_UserOffice_User association.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_UserOffice_User", "UserOffice")]
        public EntityCollection<UserOffice> UserOffice
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserOffice>("SecurityRepositoryModel.FK_UserOffice_User", "UserOffice");
            }
            set
            {
                // Null is ignored; a non-null collection is attached as this end of the
                // association.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserOffice>("SecurityRepositoryModel.FK_UserOffice_User", "UserOffice", value);
                }
            }
        }
    
        /// <summary>
        /// Password history rows related through FK_sec_PasswordHistory_User, kept out of XML and
        /// SOAP serialization like the other navigation properties.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_sec_PasswordHistory_User", "sec_PasswordHistory")]
        public EntityCollection<sec_PasswordHistory> sec_PasswordHistory
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<sec_PasswordHistory>("SecurityRepositoryModel.FK_sec_PasswordHistory_User", "sec_PasswordHistory");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<sec_PasswordHistory>("SecurityRepositoryModel.FK_sec_PasswordHistory_User", "sec_PasswordHistory", value);
                }
            }
        }

        #endregion
    }
}
