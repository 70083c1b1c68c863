/*
 * Serializable data contract holding an Actor string for a not-found fault.
 */
using System.Runtime.Serialization;

namespace Common.sec.Exceptions
{
    [DataContract]
    public class ActorNotFoundException
    {
        [DataMember]
        public string Actor { get; set; }
    }
}
