/*
 * The two report kinds without All, numbered 0 and 1.
 */
namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Rpt
{
    public enum ReportTypeEnum
    {
        DomainChangeReport,
        SimpleReport
    }
}
