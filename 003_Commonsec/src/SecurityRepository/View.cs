/*
 * View is an Entity Framework entity deriving from Resource and mapped to the View type of
 * SecurityRepositoryModel; it adds one optional string, InstanceIdentifier.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Common.sec.SecurityRepository
{
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="View")]
    [DataContractAttribute(IsReference=true)]
    public class View : Resource
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new View object.
        /// </summary>
        /// <param name="resourceID">Initial value of the ResourceID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static View CreateView(global::System.Int32 resourceID, global::System.String name)
        {
            // ResourceID and Name come from Resource; the factory leaves InstanceIdentifier null.
            View view = new View();
            view.ResourceID = resourceID;
            view.Name = name;
            return view;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// The model marks this column nullable, so null is a legal stored value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string InstanceIdentifier
        {
            get
            {
                return _InstanceIdentifier;
            }
            set
            {
                ReportPropertyChanging("InstanceIdentifier");
                // Passing true lets SetValidValue accept null; the calls on either side report the
                // change to the tracker.
                _InstanceIdentifier = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("InstanceIdentifier");
            }
        }
        private string _InstanceIdentifier;

        #endregion
    }    
}
