/*
 * Two-value confirmation answer, Yes or No, numbered 0 and 1.
 */
namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.ServiceResponse
{
    public enum ConfirmChoice
    {
        Yes,
        No
    }
}
