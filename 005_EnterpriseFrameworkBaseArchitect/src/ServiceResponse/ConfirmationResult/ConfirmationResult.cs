/*
 * Data contracts for a confirmation answer: the confirmation id, the chosen ConfirmChoice, and an
 * ObjectAddress that locates an object by type name and numeric key.
 */
using System.Runtime.Serialization;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.ConfirmationResult
{
    [DataContract]
    public class ObjectAddress
    {
        [DataMember]
        public string ObjectType { get; set; }

        [DataMember]
        public long ObjectKey { get; set; }
    }

    [DataContract]
    public class ConfirmationResult
    {
        [DataMember]
        public string ConfirmationId { get; set; }

        [DataMember]
        public ConfirmChoice value { get; set; }

        [DataMember]
        public ObjectAddress ObjectAddress { get; set; }
    }
}
