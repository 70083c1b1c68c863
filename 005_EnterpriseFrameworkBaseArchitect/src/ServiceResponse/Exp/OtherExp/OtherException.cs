/*
 * Exception message whose kind is given by OtherExceptionType. Its constructor leaves Id,
 * Description and Properties null, so callers set them through properties, as the factories do.
 */
using System.Runtime.Serialization;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp.OtherExp
{
    [DataContract]
    public class OtherException : ExceptionMsg
    {
        public OtherException()
            : base(null, null)
        {
        }
        private OtherExceptionEnum _OtherExceptionType;
        [DataMember]
        public OtherExceptionEnum OtherExceptionType { get { return _OtherExceptionType; } set { _OtherExceptionType = value; } }
    }
}
