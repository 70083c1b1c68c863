/*
 * Builds a filter condition string one comparison at a time, appending each "field operator value"
 * fragment to the shared conds buffer. Every Add method first calls checkAndState or checkORState,
 * which put " And " or " OR " in front of every fragment except the first, so conditions join
 * strictly in call order; only AddAndCriteria adds parentheses. Comparison methods write the
 * value's text unquoted, while the like methods wrap it in quotes with '*' wildcards and double
 * any embedded single quote. GetWhereColuse returns the text built so far.
 */
namespace Common
{
    using System.Text;

    public class Criteria
    {
        /// <summary>
        /// Public, so text appended here directly skips the connector logic and the isEmpty
        /// tracking.
        /// </summary>
        public StringBuilder conds = new StringBuilder();
        /// <summary>
        /// Turns false on the first Add call and is never reset, so every later fragment gets a
        /// connector.
        /// </summary>
        private bool isEmpty = true;
        public Criteria()
        {
        }

        /// <summary>
        /// A null value becomes an empty string, so AddEqualTo("X", null) writes "X = ".
        /// </summary>
        private string trimValue(object value)
        {
            if (value == null)
                return "";
            return value.ToString();
        }
        private void checkAndState()
        {
            // Example: AddEqualTo("A", 1), then AddOREqualTo("B", 2), then GreaterThan("C", 3)
            // builds "A = 1 OR B = 2 And C > 3".
            if (!isEmpty)
                conds.Append(" And ");
            isEmpty = false;
        }
        private void checkORState()
        {
            if (!isEmpty)
                conds.Append(" OR ");
            isEmpty = false;
        }
        public void AddNotEqualTo(string filedName, object value)
        {
            checkAndState();
            // The value is written as-is, so AddNotEqualTo("Id", 5) gives "Id != 5"; a caller
            // comparing text must supply its own quotes.
            this.conds.Append(string.Format("{0} != {1}", filedName, trimValue(value)));
        }
        public void AddEqualTo(string filedName, object value)
        {
            checkAndState();
            this.conds.Append(string.Format("{0} = {1}", filedName, trimValue(value)));
        }
        public void AddOREqualTo(string filedName, object value)
        {
            checkORState();
            this.conds.Append(string.Format("{0} = {1}", filedName, trimValue(value)));
        }
        public void GreaterThan(string filedName, object value)
        {
            checkAndState();
            this.conds.Append(string.Format("{0} > {1}", filedName, trimValue(value)));
        }
        public void LessThan(string filedName, object value)
        {
            checkAndState();
            this.conds.Append(string.Format("{0} < {1}", filedName, trimValue(value)));
        }
        public void LessThanEqual(string filedName, object value)
        {
            checkAndState();
            this.conds.Append(string.Format("{0} <= {1}", filedName, trimValue(value)));
        }
        public void GreaterThanEqual(string filedName, object value)
        {
            checkAndState();
            this.conds.Append(string.Format("{0} >= {1}", filedName, trimValue(value)));
        }
        public void AddAndLike(string filedName, object value)
        {
            checkAndState();
            // Doubling quotes keeps the literal intact: AddAndLike("Name", "O'Neil") gives "Name
            // like '*O''Neil*'".
            this.conds.Append(string.Format("{0} like '*{1}*'", filedName, trimValue(value).Replace("'", "''")));
        }
        public void AddOrLike(string filedName, object value)
        {
            checkORState();
            // The value is not passed through trimValue here, so a null value throws
            // NullReferenceException; the same holds for the StartsWith and EndsWith methods.
            this.conds.Append(string.Format("{0} like '*{1}*'", filedName, value.ToString().Replace("'", "''")));
        }
        public void AddOrStartsWith(string filedName, object value)
        {
            checkORState();
            this.conds.Append(string.Format("{0} like '{1}*'", filedName, value.ToString().Replace("'", "''")));
        }

        public void AddAndStartsWith(string filedName, object value)
        {
            checkAndState();
            this.conds.Append(string.Format("{0} like '{1}*'", filedName, value.ToString().Replace("'", "''")));
        }

        public void AddOrEndsWith(string filedName, object value)
        {
            checkORState();
            this.conds.Append(string.Format("{0} like '*{1}'", filedName, value.ToString().Replace("'", "''")));
        }

        public void AddAndEndsWith(string filedName, object value)
        {
            checkAndState();
            this.conds.Append(string.Format("{0} like '*{1}'", filedName, value.ToString().Replace("'", "''")));
        }
        public void AddAndCriteria(Criteria cr)
        {
            checkAndState();
            var where = cr.GetWhereColuse();
            // The inner clause is parenthesized so its own OR connectors stay grouped under this
            // And; an empty inner clause adds no parentheses.
            this.conds.Append(where.Length == 0 ? where : "(" + where + ")");
        }

        /// <summary>
        /// Reading does not clear conds; later Add calls keep extending the same text.
        /// </summary>
        public string GetWhereColuse()
        {
            return conds.ToString();
        }
    }
}
