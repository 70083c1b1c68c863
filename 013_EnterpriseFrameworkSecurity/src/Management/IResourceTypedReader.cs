/*
 * Offers one Try method per resource kind (class, view, workflow and use case), each taking that
 * kind's resource object and returning a bool.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    public interface IResourceTypedReader
    {
        bool TryReadClass(ClassResource resClass);
        bool TryReadView(ViewResource resView);
        bool TryReadWorkflow(WorkflowResource resWorkflow);
        bool TryReadUsecase(UsecaseResource resUsecase);
    }
}
