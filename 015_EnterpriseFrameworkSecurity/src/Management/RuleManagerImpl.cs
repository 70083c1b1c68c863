/*
 * Client-side manager for rules that forwards create, read, update, delete and list requests to
 * IRuleService through ServiceProvider, mapping Rule objects to and from DTOs with
 * MapSecurityDataType. Except for List, each method checks its argument for null or empty and runs
 * the matching repository validator before making the service call.
 */
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management;
using EnterpriseFramework.Client.ServiceProvider;
using Common.sec;
using Common.sec.DTO;

namespace EnterpriseFramework.Security.Management
{
    internal class RuleManagerImpl : ManagerBase, IRuleManager
    {
        #region IRuleManager Members

        public void Create(Rule rule)
        {
            FailNullOrEmptyArgument(rule);
            rule.Accept(Repository.Instance.CreationValidator);
            // The service call returns no value, so the rule's ID is not filled in here, unlike
            // Create in the operation and application managers.
            ServiceProvider.AnonymousCall<IRuleService>("Create", MapSecurityDataType.Map(rule));
        }

        public void Delete(Rule ruleIdOrName)
        {
            FailNullOrEmptyArgument(ruleIdOrName);
            ruleIdOrName.Accept(Repository.Instance.DeleteValidator);
            // One rule per call; there is no batched form as in the operation manager.
            ServiceProvider.AnonymousCall<IRuleService>("Delete", MapSecurityDataType.Map(ruleIdOrName));
        }

        public void Update(Rule ruleIdOrName, params string[] properties)
        {
            FailNullOrEmptyArgument(ruleIdOrName, properties);
            ruleIdOrName.Accept(Repository.Instance.UpdateValidator);
            // The property names are passed to the service together with the mapped rule.
            ServiceProvider.AnonymousCallWithParams<IRuleService>("Update", MapSecurityDataType.Map(ruleIdOrName), properties);
        }

        /// <summary>
        /// The data read is written into the caller's Rule.
        /// </summary>
        public void Read(Rule ruleIdOrName)
        {
            FailNullOrEmptyArgument(ruleIdOrName);
            ruleIdOrName.Accept(Repository.Instance.ReadValidator);
            var read = MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<IRuleService, RuleDTO>("Read", MapSecurityDataType.Map(ruleIdOrName)));
            // The six fields read from the service, ID, Name, Description, Version, Content and
            // Operator, overwrite the caller's values.
            ruleIdOrName.ID = read.ID;
            ruleIdOrName.Name = read.Name;
            ruleIdOrName.Description = read.Description;
            ruleIdOrName.Version = read.Version;
            ruleIdOrName.Content = read.Content;
            ruleIdOrName.Operator = read.Operator;
        }

        public Rule[] List()
        {
            return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRuleService, RuleContainer>("List"));
        }

        #endregion
    }
}
