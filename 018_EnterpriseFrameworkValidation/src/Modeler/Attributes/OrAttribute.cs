/*
 * Or grouper: attributes whose OwnedBy equals its Id are built under an Or node.
 */
namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// Or attribute
    /// </summary>
    public class OrAttribute : GrouperAttribute
    {
        public OrAttribute(string id)
            : base(id)
        {
        }
    }
}
