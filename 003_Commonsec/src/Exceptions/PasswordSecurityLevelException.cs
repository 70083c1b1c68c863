/*
 * Exception whose Message is set by the constructor and sent as a data contract member.
 */
using System.Runtime.Serialization;

namespace Common.sec.Exceptions
{
    [DataContract]
    public class PasswordSecurityLevelException:System.Exception
    {
        public PasswordSecurityLevelException(string message)
        {
            Message = message;
        }

        [DataMember]
        public string Message{get;set;}
    }
}
