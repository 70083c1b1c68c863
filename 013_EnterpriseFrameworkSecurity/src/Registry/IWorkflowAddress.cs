/*
 * Source address that names a workflow by name, namespace and version strings.
 */
namespace EnterpriseFramework.Security.Registry
{
    public interface IWorkflowAddress : ISourceAddress
    {
        string Name { get; }
        string Namespace { get; }
        string Version { get; }
    }
}
