/*
 * Join type between conditions: AND or OR.
 */
namespace Common
{
    public enum OperatorJoinType
    {
        AND = 1,
        OR = 2
    }
}
