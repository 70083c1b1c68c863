/*
 * Lets an object expose a nullable reference to a hierarchy entry.
 */
namespace EnterpriseFramework.Entity.SmartCommon
{
    public interface IHierarchy
    {
        long? HierarchyReference { get; set; }
    }
}
