/*
 * Defines create, read, update, delete and list for rules; unlike the other managers here, Delete
 * takes a single rule rather than a params array.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    public interface IRuleManager
    {
        void Create(Rule rule);
        void Delete(Rule ruleIdOrName);
        void Update(Rule ruleIdOrName, params string[] properties);
        void Read(Rule ruleIdOrName);
        Rule[] List();
    }
}
