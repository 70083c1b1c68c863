using System.Runtime.Serialization;
using EnterpriseFramework.BaseArchitect.DDD.Common.StateFull;

namespace EnterpriseFramework.BaseArchitect.DDD.SL.Common.DTO
{
    [DataContract]
    public class BaseDTODM : global::Common.DTO.BaseDTO
    {
        private ObjectState _ObjectState;

        [DataMember]
        public override long Key { get; set; }

        /// <summary>
        /// DataMember sends the tracking state with the record across the service boundary, so the
        /// receiver knows what change it represents.
        /// </summary>
        [DataMember]
        public ObjectState ObjectState
        {
            get
            {
                return _ObjectState;
            }
            set
            {
                _ObjectState = value;
            }
        }
    }
}
