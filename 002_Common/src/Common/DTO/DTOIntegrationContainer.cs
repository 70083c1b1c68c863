/*
 * Declares a data-contract class with no members, so serializing it produces an element that
 * carries no data.
 */
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Entity.Synchronization;
using EnterpriseFramework.Validation;
using EnterpriseFramework.Validation.Engine;
using System.Runtime.Serialization;

namespace Common.DTO
{
    [DataContract]
    public class DTOIntegrationContainer
    {

    }
}
