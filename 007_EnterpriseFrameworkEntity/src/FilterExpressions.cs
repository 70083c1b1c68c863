/*
 * Splits a filter string into FilterExpressionValue items held in a CollectionBase list, cutting
 * at each " AND " and then at each " OR " separator, matched without regard to case. Both passes
 * share one start position, so each cut takes the text from the end of the previous separator up
 * to the next one, and the rest after the last cut becomes the final item.
 */
using System;
using System.Collections;

namespace EnterpriseFramework.Entity
{
    public class FilterExpressions: CollectionBase
    {
        public FilterExpressions(string HoleFilterExpression)
        {
            try
            {
                SplitFilter(HoleFilterExpression);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public FilterExpressions()
        { }
        public void SplitFilter(string HoleFilterExpression)
        {
            string strCheckBinaryOp;
            int intStartNodePosition = 0;
            try
            {
                // Trace for "a AND b": at i = 6 the window Substring(1, 5) is " AND ", so "a"
                // (length 6 - 0 - 5 = 1) is added and the start moves to 6; the final Add then
                // takes "b".
                for (int i =5; i <= HoleFilterExpression.Length; i++)
                {
                    strCheckBinaryOp = HoleFilterExpression.Substring(i - 5, 5).ToUpper();
                    if (strCheckBinaryOp == " AND ")
                    {
                        Add(new FilterExpressionValue(HoleFilterExpression.Substring(intStartNodePosition, i - intStartNodePosition -5)));
                        intStartNodePosition = i;
                    }
                }

                for (int i = 4; i <= HoleFilterExpression.Length; i++)
                {
                    strCheckBinaryOp = HoleFilterExpression.Substring(i - 4, 4).ToUpper();
                    if (strCheckBinaryOp == " OR ")
                    {
                        Add(new FilterExpressionValue(HoleFilterExpression.Substring(intStartNodePosition, (i - intStartNodePosition) -4)));
                        intStartNodePosition = i ;
                    }
                }

                // An empty or separator-free string still yields exactly one item.
                Add(new FilterExpressionValue(HoleFilterExpression.Substring(intStartNodePosition)));
            }
            catch(Exception exc)
            {
                throw exc;
            }
        }

        public FilterExpressionValue Item(int Index)
        {
            return (FilterExpressionValue)List[Index];
        }


        //*** 
        //* Methods: Add, Remove
        //*** 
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
            int i = List.IndexOf(cust);
        }
    }
}
