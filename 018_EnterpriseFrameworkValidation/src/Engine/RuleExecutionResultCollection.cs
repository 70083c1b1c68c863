/*
 * Stores RuleExecutionResult entries in CollectionBase's inner list, in the order the visitors log
 * them. Queries are linear scans that compare the identifier's Id and Name with ordinal,
 * case-sensitive string equality, so "rule1" does not match "Rule1". Each Find method returns a
 * new array, so callers can change it without touching the log. Each Count method counts exactly
 * what the Find method with the same arguments would return.
 */
using System.Collections;
using EnterpriseFramework.Validation.Rules;
using System.Linq;
using System.Collections.Generic;

namespace EnterpriseFramework.Validation.Engine
{
    internal class RuleExecutionResultCollection : CollectionBase, IRuleExecutionResultCollection
    {
        /// <summary>
        /// Adding through InnerList skips CollectionBase's OnInsert and OnValidate hooks.
        /// </summary>
        public void Add(RuleExecutionResult ruleResult)
        {
            base.InnerList.Add(ruleResult);
        }
        /// <summary>
        /// Same figure as the inherited Count property; it is separate from the Count(id, name)
        /// method below.
        /// </summary>
        public int Length
        {
            get { return base.InnerList.Count; }
        }

        public RuleExecutionResult[] RuleExecutionResultList
        {
            // Builds a fresh array on each call, in logging order.
            get { return base.InnerList.Cast<RuleExecutionResult>().ToArray(); }
        }

        public RuleExecutionResult[] FindById(string id)
        {
            List<RuleExecutionResult> tmp = new List<RuleExecutionResult>();
            foreach (RuleExecutionResult item in base.InnerList)
            {
                if (item.Identifier.Id == id)
                    tmp.Add(item);
            }
            return tmp.ToArray();
        }

        public RuleExecutionResult[] FindByName(string name)
        {
            List<RuleExecutionResult> tmp = new List<RuleExecutionResult>();
            foreach (RuleExecutionResult item in base.InnerList)
            {
                if (item.Identifier.Name == name)
                    tmp.Add(item);
            }
            return tmp.ToArray();
        }

        public RuleExecutionResult[] Find(string id, string name)
        {
            List<RuleExecutionResult> tmp = new List<RuleExecutionResult>();
            foreach (RuleExecutionResult item in base.InnerList)
            {
                // Both Id and Name must match; an entry that matches only one of them is excluded.
                if (item.Identifier.Id == id && item.Identifier.Name == name)
                    tmp.Add(item);
            }
            return tmp.ToArray();
        }

        public int CountById(string id)
        {
            int tmp = 0;
            foreach (RuleExecutionResult item in base.InnerList)
            {
                if (item.Identifier.Id == id)
                    tmp++;
            }
            return tmp;
        }

        public int CountByName(string name)
        {
            int tmp = 0;
            foreach (RuleExecutionResult item in base.InnerList)
            {
                if (item.Identifier.Name == name)
                    tmp++;
            }
            return tmp;
        }

        public int Count(string id, string name)
        {
            int tmp = 0;
            foreach (RuleExecutionResult item in base.InnerList)
            {
                if (item.Identifier.Id == id && item.Identifier.Name == name)
                    tmp++;
            }
            return tmp;
        }

    }
}
