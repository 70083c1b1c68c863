namespace Common
{
    /// <summary>
    /// One part of a filter split by FilterExpressions, with the operator that joins it.
    /// </summary>
    public class FilterExpressionValue
    {
        public FilterExpressionValue(string expression, OperatorJoinType joinType)
        {
            Expression = expression;
            JoinType = joinType;
        }

        public string Expression { get; private set; }

        public OperatorJoinType JoinType { get; private set; }
    }
}
