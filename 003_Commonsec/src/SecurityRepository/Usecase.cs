/*
 * Usecase is an Entity Framework entity deriving from Resource and mapped to the Usecase type of
 * SecurityRepositoryModel; it adds only an optional integer ParentId.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Common.sec.SecurityRepository
{
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="SecurityRepositoryModel", Name="Usecase")]
    [DataContractAttribute(IsReference=true)]
    public class Usecase : Resource
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Usecase object.
        /// </summary>
        /// <param name="resourceID">Initial value of the ResourceID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static Usecase CreateUsecase(global::System.Int32 resourceID, global::System.String name)
        {
            // ResourceID and Name are inherited from Resource; ParentId stays null until it is
            // set.
            Usecase usecase = new Usecase();
            usecase.ResourceID = resourceID;
            usecase.Name = name;
            return usecase;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// The model marks this column nullable, so a null ParentId is stored as is.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> ParentId
        {
            get
            {
                return _ParentId;
            }
            set
            {
                // Each assignment is reported to the change tracker even when the value is
                // unchanged, unlike the key setters that compare first.
                ReportPropertyChanging("ParentId");
                _ParentId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ParentId");
            }
        }
        private Nullable<global::System.Int32> _ParentId;

        #endregion
    }    
}
