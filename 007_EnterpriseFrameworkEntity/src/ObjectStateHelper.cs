/*
 * Lock request naming a target id or type, and which LockType applies.
 */
namespace EnterpriseFramework.Entity
{
    public class ObjectStateHelper
    {
        public long TargetId { set; get; }
        public string TargetType { set; get; }
        public EnmLocktType LockType { set; get; }
    }
}
