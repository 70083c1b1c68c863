/*
 * Report kinds numbered 1, 2 and 4, where All is 4.
 */
namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Rpt
{
    public enum ReportType
    {
        DomainChangeReport = 1,
        SimpleReport = 2,
        All = 4
    }
}
