/*
 * Holds a named policy with result and message strings, marked for binary serialization and
 * derived from Common.DTO.BaseDTO. The one-argument constructor only sets PolicyName.
 */
using System;


namespace Common.sec.DTO
{
    [Serializable]
    public class PolicyDTO : Common.DTO.BaseDTO
    {
        public PolicyDTO()
        { }
        public PolicyDTO(string Name)
        {
            PolicyName = Name;
        }
        public string PolicyName { get; set; }
        public string Result { get; set; }
        public string Message { get; set; }

        public override long Key
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }
}
