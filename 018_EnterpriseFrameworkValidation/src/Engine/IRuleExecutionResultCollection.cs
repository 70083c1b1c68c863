/*
 * Read-only view over logged rule results, with lookups that filter or count entries by the
 * identifier's Id, Name or both, plus an array of all entries.
 */
using System.Collections;
using EnterpriseFramework.Validation.Rules;

namespace EnterpriseFramework.Validation.Engine
{
    public interface IRuleExecutionResultCollection:IEnumerable
    {
        /// <summary>
        /// Total number of logged entries.
        /// </summary>
        int Length { get; }
        int CountById(string id);

        int CountByName(string name);

        int Count(string id, string name);

        RuleExecutionResult[] RuleExecutionResultList { get;}

        RuleExecutionResult[] FindById(string id);

        RuleExecutionResult[] FindByName(string name);

        RuleExecutionResult[] Find(string id, string name);


    }
}
