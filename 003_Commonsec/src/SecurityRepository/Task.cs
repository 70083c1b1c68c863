/*
 * Task is an Entity Framework entity deriving from Member and mapped to the Task type of
 * SecurityRepositoryModel. It adds a required Title, a collection of Operations and a single
 * Scope. Operations and Scope are read through the entity's RelationshipManager rather than stored
 * in fields. The data contract preserves references, so shared or cyclic object graphs serialize
 * each object once.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.sec.SecurityRepository
{
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="Task")]
    [DataContractAttribute(IsReference=true)]
    public class Task : Member
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Task object.
        /// </summary>
        /// <param name="memberID">Initial value of the MemberID property.</param>
        /// <param name="title">Initial value of the Title property.</param>
        public static Task CreateTask(global::System.Int32 memberID, global::System.String title)
        {
            // MemberID is inherited from Member; the factory fills only the values it takes and
            // leaves both relationships empty.
            Task task = new Task();
            task.MemberID = memberID;
            task.Title = title;
            return task;
        }
        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                // The changing and changed calls bracket the write so the change tracker records
                // Title as modified.
                ReportPropertyChanging("Title");
                // Passing false marks Title as not nullable, so assigning null throws instead of
                // storing it.
                _Title = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Title");
            }
        }
        private string _Title;
    
        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// Navigation properties are left out of XML and SOAP serialization but kept in the data
        /// contract.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "OperationTask", "Operation")]
        public EntityCollection<Operation> Operations
        {
            get
            {
                // The collection is owned by the RelationshipManager under the OperationTask
                // association; items added to it become related Operation entities.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Operation>("SecurityRepositoryModel.OperationTask", "Operation");
            }
            set
            {
                // A null assignment is ignored, leaving the existing collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Operation>("SecurityRepositoryModel.OperationTask", "Operation", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("SecurityRepositoryModel", "FK_Task_Scope", "Scope")]
        public Scope Scope
        {
            get
            {
                // Value is the related Scope, or null when none is attached to this reference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Scope>("SecurityRepositoryModel.FK_Task_Scope", "Scope").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Scope>("SecurityRepositoryModel.FK_Task_Scope", "Scope").Value = value;
            }
        }

        /// <summary>
        /// Exposes the reference object itself, so callers can load or inspect it without reading
        /// Value.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Scope> ScopeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Scope>("SecurityRepositoryModel.FK_Task_Scope", "Scope");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Scope>("SecurityRepositoryModel.FK_Task_Scope", "Scope", value);
                }
            }
        }

        #endregion
    }    
}
