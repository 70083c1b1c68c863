/*
 * Class with no members in the report namespace.
 */
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.DomainObject;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Rpt
{
    public class ReportMsgFactory
    {
    }
}
