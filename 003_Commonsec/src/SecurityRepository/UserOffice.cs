/*
 * UserOffice is an Entity Framework entity that links one User to one Office and is keyed by a
 * long UserOfficeID. It exposes each side twice: as the related entity itself and as its
 * EntityReference. Both forms are read from the RelationshipManager by association name. The User
 * side shares the FK_UserOffice_User association with the UserOffice collection on User, so both
 * ends describe the same link.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Common.sec.SecurityRepository
{
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="UserOffice")]
    [DataContractAttribute(IsReference=true)]
    public class UserOffice : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new UserOffice object.
        /// </summary>
        /// <param name="userOfficeID">Initial value of the UserOfficeID property.</param>
        public static UserOffice CreateUserOffice(global::System.Int64 userOfficeID)
        {
            // Only the key is set; both references start empty until they are assigned or loaded.
            UserOffice userOffice = new UserOffice();
            userOffice.UserOfficeID = userOfficeID;
            return userOffice;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Entity key of the link row; it is long-valued and required.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long UserOfficeID
        {
            get
            {
                return _UserOfficeID;
            }
            set
            {
                // Assigning the current value again does nothing, so no change notification is
                // raised for the key.
                if (_UserOfficeID != value)
                {
                    ReportPropertyChanging("UserOfficeID");
                    _UserOfficeID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UserOfficeID");
                }
            }
        }
        private long _UserOfficeID;

        #endregion
        #region Navigation Properties
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_UserOffice_Office", "Office")]
        public Office Office
        {
            get
            {
                // Value is the related Office, or null when none is attached to this end.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("SecurityRepositoryModel.FK_UserOffice_Office", "Office").Value;
            }
            // Assigning sets the Office end of FK_UserOffice_Office; assigning null clears it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("SecurityRepositoryModel.FK_UserOffice_Office", "Office").Value = value;
            }
        }
    
        /// <summary>
        /// The reference object lets callers load the Office explicitly, or check it without going
        /// through Value.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Office> OfficeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("SecurityRepositoryModel.FK_UserOffice_Office", "Office");
            }
            set
            {
                // Null is ignored, so the existing reference stays attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Office>("SecurityRepositoryModel.FK_UserOffice_Office", "Office", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_UserOffice_User", "User")]
        public User User
        {
            get
            {
                // Value is the related User, or null when none is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("SecurityRepositoryModel.FK_UserOffice_User", "User").Value;
            }
            // Setting it also updates the UserOffice collection on that User, since both navigate
            // the same association.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("SecurityRepositoryModel.FK_UserOffice_User", "User").Value = value;
            }
        }
    
        /// <summary>
        /// Same as OfficeReference, but for the User end.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<User> UserReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("SecurityRepositoryModel.FK_UserOffice_User", "User");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("SecurityRepositoryModel.FK_UserOffice_User", "User", value);
                }
            }
        }

        #endregion
    }
}
