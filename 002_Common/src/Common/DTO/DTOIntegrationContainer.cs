using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Entity.Common.Security;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Entity.Synchronization;
using EnterpriseFramework.Validation;
using EnterpriseFramework.Validation.Common.Validation;
using EnterpriseFramework.Validation.Engine;
using System.Runtime.Serialization;
using EnterpriseFramework.Entity.Transform;

namespace Common.DTO
{
    [DataContract]
    public class DTOIntegrationContainer
    {

    }
}
