/*
 * sec_ViewDefinition is an Entity Framework entity keyed by a long Id, with optional Name,
 * Namespace, Description and Version strings. It owns a collection of sec_ViewItem entities over
 * the FK_sec_ViewItem_sec_ViewDefinition association. The other end of that association is the
 * sec_ViewDefinition reference on each item. Scalar setters report changes to the tracker; the
 * collection lives in the RelationshipManager, not in a field.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.sec.SecurityRepository
{
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="sec_ViewDefinition")]
    [DataContractAttribute(IsReference=true)]
    public class sec_ViewDefinition : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new sec_ViewDefinition object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static sec_ViewDefinition Createsec_ViewDefinition(global::System.Int64 id)
        {
            // The factory sets only the key; the strings stay null and the item collection starts
            // empty.
            sec_ViewDefinition sec_ViewDefinition = new sec_ViewDefinition();
            sec_ViewDefinition.Id = id;
            return sec_ViewDefinition;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Entity key; as a long it is required and never null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Reassigning the current Id raises no change notification.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// Name and Namespace are separate columns; nothing here combines them or enforces
        /// uniqueness.
        /// </summary>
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
                // Passing true lets null be stored without SetValidValue throwing.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Namespace
        {
            get
            {
                return _Namespace;
            }
            set
            {
                ReportPropertyChanging("Namespace");
                _Namespace = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Namespace");
            }
        }
        private string _Namespace;
    
        /// <summary>
        /// Optional text, stored as given.
        /// </summary>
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
    
        /// <summary>
        /// A free-form string; nothing here parses or compares versions.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                // Reported to the change tracker even if unchanged, unlike the key setter.
                ReportPropertyChanging("Version");
                _Version = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Version");
            }
        }
        private string _Version;
    
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Kept out of XML and SOAP output but serialized by the data contract, where reference
        /// tracking lets items point back to this definition.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_sec_ViewItem_sec_ViewDefinition", "sec_ViewItem")]
        public EntityCollection<sec_ViewItem> sec_ViewItem
        {
            get
            {
                // Adding an item here also sets that item's sec_ViewDefinition reference, because
                // both are ends of one association.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<sec_ViewItem>("SecurityRepositoryModel.FK_sec_ViewItem_sec_ViewDefinition", "sec_ViewItem");
            }
            set
            {
                // A null assignment is ignored and the current collection is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<sec_ViewItem>("SecurityRepositoryModel.FK_sec_ViewItem_sec_ViewDefinition", "sec_ViewItem", value);
                }
            }
        }

        #endregion
    }
}
