/*
 * Not grouper: attributes whose OwnedBy equals its Id are built under a Not node.
 */
namespace EnterpriseFramework.Validation.Modeler.Attributes
{
    /// <summary>
    /// Not attribute
    /// </summary>
    public class NotAttribute : GrouperAttribute
    {
        public NotAttribute(string id)
            : base(id)
        {
        }
    }
}
