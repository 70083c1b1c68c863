/*
 * sec_ViewItem is an Entity Framework entity keyed by a long ID, with optional Name and
 * Description, and it belongs to at most one sec_ViewDefinition. The parent is exposed both as the
 * entity and as its EntityReference. Both are read from the RelationshipManager over the same
 * association that backs the sec_ViewItem collection on sec_ViewDefinition.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Common.sec.SecurityRepository
{
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="sec_ViewItem")]
    [DataContractAttribute(IsReference=true)]
    public class sec_ViewItem : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new sec_ViewItem object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static sec_ViewItem Createsec_ViewItem(global::System.Int64 id)
        {
            // Only the key is set; the item has no parent until one is assigned or loaded.
            sec_ViewItem sec_ViewItem = new sec_ViewItem();
            sec_ViewItem.ID = id;
            return sec_ViewItem;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Entity key; as a long it cannot be null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Skips the change notifications when the same ID is assigned again.
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private long _ID;
    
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
                // Passing true lets a null Name be stored.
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
                // Same null handling as Name.
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
            }
        }
        private string _Description;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Excluded from XML and SOAP serialization but kept as a data member; reference
        /// preservation handles the cycle back through the parent's collection.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_sec_ViewItem_sec_ViewDefinition", "sec_ViewDefinition")]
        public sec_ViewDefinition sec_ViewDefinition
        {
            get
            {
                // Value is the parent definition, or null when none is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<sec_ViewDefinition>("SecurityRepositoryModel.FK_sec_ViewItem_sec_ViewDefinition", "sec_ViewDefinition").Value;
            }
            // Assigning adds this item to that definition's sec_ViewItem collection; assigning
            // null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<sec_ViewDefinition>("SecurityRepositoryModel.FK_sec_ViewItem_sec_ViewDefinition", "sec_ViewDefinition").Value = value;
            }
        }
    
        /// <summary>
        /// Exposes the reference itself so callers can load the parent explicitly; it is hidden
        /// from designers.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<sec_ViewDefinition> sec_ViewDefinitionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<sec_ViewDefinition>("SecurityRepositoryModel.FK_sec_ViewItem_sec_ViewDefinition", "sec_ViewDefinition");
            }
            set
            {
                // Null is ignored, so the current reference stays.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<sec_ViewDefinition>("SecurityRepositoryModel.FK_sec_ViewItem_sec_ViewDefinition", "sec_ViewDefinition", value);
                }
            }
        }

        #endregion
    }
}
