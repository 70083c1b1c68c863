/*
 * Four error categories with default values 0 through 3.
 */
namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse.Exp.OtherExp 
{
    public enum OtherExceptionEnum
    {
        Validation,
        Business,
        Other,
        UnKnown
    }
}
