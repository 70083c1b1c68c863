using System;
using EnterpriseFramework.Security;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.PermissionControl;
using Xunit;

namespace Security.Tests
{
    public class PermissionTests
    {
        static readonly Operation[] Ops = { new Operation { Name = "Save", Signature = "Void Save()", Type = 1 } };

        static LoginCredential Login()
        {
            return new LoginCredential("EnterpriseFramework", "checker") { User = new User { ID = Guid.NewGuid(), Name = "checker" } };
        }

        static PermissionResult Entry(bool access, Guid actor)
        {
            return new PermissionResult { OperationName = "Save", OperationSignature = "Void Save()", Access = access, Actor = actor };
        }

        // A strategy handed to the aggregator gives back the mode the factory builds it from.
        [Fact]
        public void StrategyGivesBackItsMode()
        {
            foreach (var mode in new[] { OverridenMode.Strict, OverridenMode.ExceptionByUser })
            {
                var strategy = new PermissionAggregator(new PermissionPolicy(mode, MissingAttitudeMode.Pessimistic), Ops, null).Aggregator;
                Assert.Equal(mode, new PermissionAggregator(strategy, MissingAttitudeMode.Pessimistic, Ops, null).Policy.Overriden);
            }
        }

        // Under Strict an operation with no entry takes the missing-attitude default.
        [Fact]
        public void StrictAppliesMissingAttitude()
        {
            var optimistic = new PermissionAggregator(new PermissionPolicy(OverridenMode.Strict, MissingAttitudeMode.Optimistic), Ops, null);
            Assert.True(optimistic.Aggregator.CheckAccess(Login(), new PermissionResult[0])[0]);
            var pessimistic = new PermissionAggregator(new PermissionPolicy(OverridenMode.Strict, MissingAttitudeMode.Pessimistic), Ops, null);
            Assert.False(pessimistic.Aggregator.CheckAccess(Login(), new PermissionResult[0])[0]);
        }

        // ExceptionByUser: the user's own entry overrides the others; without one the others decide.
        [Fact]
        public void UserEntryOverridesOthers()
        {
            var login = Login();
            var byUser = new PermissionAggregator(new PermissionPolicy(OverridenMode.ExceptionByUser, MissingAttitudeMode.Pessimistic), Ops, null);
            Assert.True(byUser.Aggregator.CheckAccess(login, new[] { Entry(false, Guid.NewGuid()), Entry(true, login.User.ID) })[0]);
            Assert.False(byUser.Aggregator.CheckAccess(login, new[] { Entry(false, Guid.NewGuid()) })[0]);
        }

        // The view policy: every actor's entries count, and one grant allows.
        [Fact]
        public void IncludePreviousDemandsHasAStrategy()
        {
            var view = new PermissionAggregator(new PermissionPolicy(OverridenMode.IncludePreviousDemands, MissingAttitudeMode.Pessimistic), Ops, null);
            Assert.True(view.Aggregator.CheckAccess(Login(), new[] { Entry(false, Guid.NewGuid()), Entry(true, Guid.NewGuid()) })[0]);
            Assert.False(view.Aggregator.CheckAccess(Login(), new PermissionResult[0])[0]);
        }

        // A rule entry (Access left to the rule) is written to the security log as "(null)".
        [Fact]
        public void RuleEntryIsSerialized()
        {
            var text = new ParamSerializer().Serialize((object)new PermissionResult { OperationName = "Save", Rule = "<criteria/>" });
            Assert.Contains("Has Acess:(null)", text);
        }
    }
}
