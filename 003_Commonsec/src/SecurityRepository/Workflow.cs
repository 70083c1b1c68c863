/*
 * Workflow is an Entity Framework entity deriving from Resource and mapped to the Workflow type of
 * SecurityRepositoryModel; it adds only an optional Version string.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Common.sec.SecurityRepository
{
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="Workflow")]
    [DataContractAttribute(IsReference=true)]
    public class Workflow : Resource
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Workflow object.
        /// </summary>
        /// <param name="resourceID">Initial value of the ResourceID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static Workflow CreateWorkflow(global::System.Int32 resourceID, global::System.String name)
        {
            // The factory sets the inherited ResourceID and Name; Version stays null until it is
            // assigned.
            Workflow workflow = new Workflow();
            workflow.ResourceID = resourceID;
            workflow.Name = name;
            return workflow;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Version is a free string; nothing here parses or compares it.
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
                ReportPropertyChanging("Version");
                // The true argument allows null, and the calls on either side let the change
                // tracker record the edit.
                _Version = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Version");
            }
        }
        private string _Version;

        #endregion
    }    
}
