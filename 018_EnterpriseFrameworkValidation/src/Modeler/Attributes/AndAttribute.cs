/*
 * And grouper: attributes whose OwnedBy equals its Id are built under an And node.
 */
namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// And attribute
    /// </summary>
    public class AndAttribute : GrouperAttribute
    {
        public AndAttribute(string id)
            : base(id)
        {
        }
    }
}
