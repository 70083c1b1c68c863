/*
 * Outcome codes stored by ActionResultHelper; UnDefineState (-1) means nothing recorded.
 */
namespace Common
{
    public enum ActionResultType
    {
        UnDefineState = -1,
        NotAuthorized = 0,
        Failed = 1,
        Success = 2,
        NoResult = 3,
        ViolateConstraint = 4,
        AlreadyExist = 5,
        DbException = 6
    }
}
