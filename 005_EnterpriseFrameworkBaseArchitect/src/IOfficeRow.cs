/*
 * Contract for rows that carry a settable gnr_Office_Id long.
 */
namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common
{
    public interface IOfficeRow
    {
        long gnr_Office_Id { get; set; }
    }
}
