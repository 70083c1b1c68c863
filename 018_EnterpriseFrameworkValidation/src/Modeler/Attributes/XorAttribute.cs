/*
 * Xor grouper: attributes whose OwnedBy equals its Id are built under an Xor node.
 */
namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// Xor attribute
    /// </summary>
    public class XorAttribute : GrouperAttribute
    {
        public XorAttribute(string id)
            : base(id)
        {
        }
    }
}
