/*
 * Splits a filter string into its conditions, keeping each condition with the AND or OR that links
 * it, in a list built on CollectionBase. SplitFilter walks the space-separated tokens, gathering
 * ordinary tokens into the current expression and closing it whenever an AND or OR token appears,
 * in any letter case. IsAndOpertor records whether any AND was seen.
 */
namespace Common
{
    using System.Collections;

    public class FilterExpressions : CollectionBase
    {
        public bool IsAndOpertor = false;
        public FilterExpressions(string HoleFilterExpression)
        {
            SplitFilter(HoleFilterExpression);
        }

        public FilterExpressions()
        {
        }

        /// <summary>
        /// Trace for "a = 1 AND b = 2 OR c = 3": entries are ("a = 1", AND), ("b = 2", AND), ("c =
        /// 3", OR); each entry gets the connector before it, except the first, which takes the
        /// first connector found. An empty string adds nothing; a null string throws.
        /// </summary>
        public void SplitFilter(string HoleFilterExpression)
        {
            string[] splitExp = HoleFilterExpression.Split(new string[] { " " }, System.StringSplitOptions.None);
            string filterExp = "";
            string connector = "";
            foreach (string strSplitExp in splitExp)
            {
                if (strSplitExp.ToUpper() == "AND" || strSplitExp.ToUpper() == "OR")
                {
                    // Only the first connector is set here, so the first expression borrows the
                    // connector that follows it.
                    if (connector == "")
                        connector = strSplitExp.ToUpper();
                    if (strSplitExp.ToUpper() == "AND")
                    {
                        IsAndOpertor = true;
                    }
                    this.Add(new FilterExpressionValue(filterExp, connector.ToUpper() == "AND" ? OperatorJoinType.AND : OperatorJoinType.OR));
                    filterExp = "";
                    connector = strSplitExp.ToUpper();
                }
                else
                {
                    // Runs of spaces split into empty tokens, which leave extra spaces inside the
                    // joined expression.
                    if (filterExp != "")
                        filterExp += " ";
                    filterExp += strSplitExp;
                }
            }
            // Keeps the text after the last connector, or the whole input when no connector
            // appears.
            if (filterExp != "")
            {
                this.Add(new FilterExpressionValue(filterExp, connector.ToUpper() == "AND" ? OperatorJoinType.AND : OperatorJoinType.OR));
            }
        }

        public FilterExpressionValue Item(int Index)
        {
            return (FilterExpressionValue)List[Index];
        }

        public int Add(FilterExpressionValue value)
        {
            return (List.Add(value));
        }

        public void Remove(FilterExpressionValue value)
        {
            List.Remove(value);
        }

        internal void ElementChanged(FilterExpressionValue cust)
        {
            int index = List.IndexOf(cust);
        }
    }
}
