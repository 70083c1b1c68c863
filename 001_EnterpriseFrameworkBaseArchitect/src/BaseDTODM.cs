/*
 * Extends the shared base DTO with a serializable object state, and routes the overridden Key
 * through a private field so both values cross the data contract.
 */
using System.Runtime.Serialization;
using EnterpriseFramework.BaseArchitect.DDD.Common.StateFull;

namespace EnterpriseFramework.BaseArchitect.DDD.SL.Common.DTO
{
    [DataContract]
    public class BaseDTODM : global::Common.DTO.BaseDTO
    {
        private ObjectState _ObjectState;

        /// <summary>
        /// The serializer skips overriding properties, so the key crosses in this field.
        /// </summary>
        [DataMember(Name = "Key")]
        private long _Key;

        /// <summary>
        /// Reads and writes go straight to _Key, so whatever is set here is what the contract
        /// carries under the name Key.
        /// </summary>
        public override long Key
        {
            get
            {
                return _Key;
            }
            set
            {
                _Key = value;
            }
        }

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
