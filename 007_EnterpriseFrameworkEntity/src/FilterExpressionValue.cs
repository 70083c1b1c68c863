namespace EnterpriseFramework.Entity
{
    /// <summary>
    /// One part of a filter text as FilterExpressions splits it at AND and OR.
    /// </summary>
    public class FilterExpressionValue
    {
        public FilterExpressionValue(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; private set; }
    }
}
