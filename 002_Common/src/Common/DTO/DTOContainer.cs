using System.Runtime.Serialization;



namespace Common.DTO
{
    /// <summary>
    /// The DTO types found beside the program (KnownTypeHelper) are known wherever a DTOContainer
    /// is serialized: Mono's WCF drops the known types of synchronous operations.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypes")]
    public class DTOContainer 
    {
        /// <summary>
        /// The name must match the string in the KnownType attribute, and the method must be
        /// static.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<System.Type> GetKnownTypes()
        {
            return KnownTypeHelper.KnownTypes;
        }
    }
}
