/*
 * Rule node that owns a list of child rules, sets each child's Parent and keeps the list sorted by
 * descending Priority.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EnterpriseFramework.Validation.Rules
{
    public abstract class AggregatedRule : ValidationRule, IAggregatedRuleManager, IAggregatedRule
    {
        private List<ValidationRule> _childs = new List<ValidationRule>();

        /// <summary>
        /// 提供一可讀取的複本(實際上有淺複製)。
        /// </summary>
        public ValidationRule[] Rules
        {
            get {
                /*近似於Immultable:在.net 3.0以前不開放IList<ValidationRule>的一致同步將造成情境不合理，
                 * 
                 * 例如：1. 不一致性的Exception可能隨時會被拋出。
                 *       2. Collection集合內容可能會因內部的對象如固定類型的非引用複本被翻攪。
                 *       3. 這直覺是一種集合的變異而非單一對象的異動狀態。
                 *       4. 以前直接將IList<>視為原子型態的概念所創造的例外。
                 *       
                 * 因此未來隨使用.net3.0以後環境時，可參考以上的直覺性，以集合原有的同步性來處理此例外*/

                return _childs.ToArray();
            }
        }

        public void AddRule(ValidationRule rule)
        {
            // The whole list is re-sorted after every add. The comparison is negative when a has
            // the higher Priority, so priorities 1, 5, 3 end as 5, 3, 1. List.Sort does not keep
            // the relative order of equal priorities.
            _childs.Add(rule);
            rule.Parent = this;
            //Priority內的實值是使用Excution Path的Order運算，以下都不需再有關聯性
            _childs.Sort(delegate(ValidationRule a, ValidationRule b)
                {
                    return -1 * (a.Priority - b.Priority);
                });
        }
    }
}
