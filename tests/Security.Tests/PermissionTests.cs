/*
 * Tests permission checking at two levels. PermissionTests feeds hand-made PermissionResult
 * entries for one Save operation to PermissionAggregator strategies. PermissionJobTests runs
 * class, use-case, view, workflow, rule and log checks against repository data that PermissionSeed
 * creates once per process and reuses. Ledger and LedgerForm are the secured class and screen
 * whose registered methods and view items the seed turns into resources and operations. FormItem
 * records the values the view permission sets on it. Each job test calls PermissionSeed.Login
 * first, which clears the thread's permission cache before logging in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using EnterpriseFramework.Security;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management;
using EnterpriseFramework.Security.PermissionControl;
using EnterpriseFramework.Security.Registry;
using EnterpriseFramework.Security.View;
using Xunit;

namespace Security.Tests
{
    public class PermissionTests
    {
        /// <summary>
        /// The single operation every aggregator here checks. CheckAccess returns one result per
        /// operation, hence the [0] indexes.
        /// </summary>
        static readonly Operation[] Ops = { new Operation { Name = "Save", Signature = "Void Save()", Type = 1 } };

        /// <summary>
        /// Each call makes a user with a new random ID. No repository lookup is involved.
        /// </summary>
        static LoginCredential Login()
        {
            return new LoginCredential("EnterpriseFramework", "checker") { User = new User { ID = Guid.NewGuid(), Name = "checker" } };
        }

        /// <summary>
        /// An entry whose actor equals login.User.ID is the user's own. Any other Guid stands for
        /// some other actor.
        /// </summary>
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
            // Another actor denies and the user grants, so access is allowed. With only the other
            // actor's deny, access is refused.
            Assert.True(byUser.Aggregator.CheckAccess(login, new[] { Entry(false, Guid.NewGuid()), Entry(true, login.User.ID) })[0]);
            Assert.False(byUser.Aggregator.CheckAccess(login, new[] { Entry(false, Guid.NewGuid()) })[0]);
        }

        // The view policy: every actor's entries count, and one grant allows.
        [Fact]
        public void IncludePreviousDemandsHasAStrategy()
        {
            var view = new PermissionAggregator(new PermissionPolicy(OverridenMode.IncludePreviousDemands, MissingAttitudeMode.Pessimistic), Ops, null);
            // One deny and one grant from different actors allow access. No entries at all give
            // the pessimistic false.
            Assert.True(view.Aggregator.CheckAccess(Login(), new[] { Entry(false, Guid.NewGuid()), Entry(true, Guid.NewGuid()) })[0]);
            Assert.False(view.Aggregator.CheckAccess(Login(), new PermissionResult[0])[0]);
        }

        // A rule entry (Access left to the rule) is written to the security log as "(null)".
        [Fact]
        public void RuleEntryIsSerialized()
        {
            // The cast selects the object overload of Serialize. The assertion matches the log
            // text exactly as written.
            var text = new ParamSerializer().Serialize((object)new PermissionResult { OperationName = "Save", Rule = "<criteria/>" });
            Assert.Contains("Has Acess:(null)", text);
        }
    }

    // A secured class of the tests' own: Post is granted to a role of the user's group, Void to
    // the group and denied to the user, Read has no entry, Audit is left to a rule.
    [Descriptor(Description = "ledger of the permission tests")]
    public class Ledger
    {
        /// <summary>
        /// Demand is given only the login here. NoInlining keeps this method as its own frame on
        /// the call stack when it makes that call.
        /// </summary>
        [Register, MethodImpl(MethodImplOptions.NoInlining)]
        public void Post(ClassPermission permission, ILoginCredential login) { permission.Demand(login); }
        /// <summary>
        /// Seeded with a grant to the group and a deny to the user.
        /// </summary>
        [Register] public void Void() { }
        [Register, Descriptor(Name = "Look"), MethodImpl(MethodImplOptions.NoInlining)]
        public void Read(ClassPermission permission, ILoginCredential login) { permission.Demand(login); }
        [Register] public void Audit() { }
        public void Unregistered() { }
    }

    // A screen of the tests' own: its items record what the view permission sets on them.
    [ViewDefinitionProvider(typeof(LedgerForm), "Describe")]
    public class LedgerForm : IViewDefinition
    {
        /// <summary>
        /// The second btnVoid is negated, so it should show the opposite of btnVoid's grant.
        /// colNote has no seeded operation.
        /// </summary>
        public readonly List<IViewItem> Items = new List<IViewItem> { new FormItem("btnPost", false), new FormItem("btnVoid", false), new FormItem("btnVoid", true) };
        public readonly List<IViewItem> Grid = new List<IViewItem> { new FormItem("btnPost", false), new FormItem("colNote", false) };
        public string Name { get { return "i9 LedgerForm"; } }
        public string Namespace { get { return "i9.forms"; } }
        public string InstanceIdentifier { get { return "main"; } }
        public IList<IViewItem> GetItems() { return Items; }
        /// <summary>
        /// The grid items. ViewPermissionSetsItems checks that they are set from the operation of
        /// the same name.
        /// </summary>
        public IList<IViewItem> GetGirdexItems() { return Grid; }
        /// <summary>
        /// Given null, it builds a new form. The ViewDefinitionProvider attribute names this
        /// method.
        /// </summary>
        public static IViewDefinition Describe(LedgerForm form) { return form ?? new LedgerForm(); }
    }

    public class FormItem : IViewItem, IViewPermissionBehavior
    {
        /// <summary>
        /// The signature btnPost.Enabled or btnVoid.Enabled matches the view operations the seed
        /// creates.
        /// </summary>
        public FormItem(string name, bool negate) { Name = name; DataMember = name; OperationSignature = name + ".Enabled"; Negate = negate; }
        public string OperationSignature { get; set; }
        public string Name { get; private set; }
        public IList<IViewItem> Items { get; set; }
        /// <summary>
        /// The item is its own and only behavior, so setting a value on it sets Value, which Result
        /// returns.
        /// </summary>
        public IList<IViewPermissionBehavior> PermissionControl { get { return new IViewPermissionBehavior[] { this }; } }
        public bool Value { get; private set; }
        public bool Result { get { return Value; } }
        public string DataMember { get; set; }
        /// <summary>
        /// permissionHandler is ignored; only the value is kept.
        /// </summary>
        public void SetValue(object permissionHandler, bool value) { Value = value; }
        public bool Negate { get; set; }
        public object Owner { get { return this; } }
        public IList<IViewPermissionBehavior> ChildBehavior { get; } = new List<IViewPermissionBehavior>();
        public void AppendBehavior(IViewPermissionBehavior behavior) { ChildBehavior.Add(behavior); }
        public void RemoveBehavior(IViewPermissionBehavior behavior) { ChildBehavior.Remove(behavior); }
    }

    class PolicyPermission : ClassPermission
    {
        /// <summary>
        /// Replaces whatever policy the base constructor set, so a test can check under any
        /// strategy and missing-attitude mode.
        /// </summary>
        public PolicyPermission(IApplicationIdentifier app, OverridenMode mode, MissingAttitudeMode attitude) : base(app)
        {
            Policy = new PermissionPolicy(mode, attitude);
        }
    }

    /// <summary>
    /// What the permission, registry and log tests log in with, made once in the security
    /// services' stand-in: an application with a class, use cases and a screen, the human
    /// workflow application with a workflow, and a user in a group under a role, in two offices.
    /// </summary>
    public class PermissionSeed
    {
        /// <summary>
        /// Created on first Get and reused by every later test in the process.
        /// </summary>
        static PermissionSeed _seed;

        public static PermissionSeed Get()
        {
            // Locking on the type means concurrent first calls create the seed only once.
            lock (typeof(PermissionSeed))
                return _seed ?? (_seed = new PermissionSeed());
        }

        public const string AppName = "i9 Ledger", AppNs = "http://i9/ledger", Version = "1.0.0.0", UserName = "i9clerk", Password = "i9pw";
        public static readonly IApplicationIdentifier App = new GenericApplicationIdentifier(AppNs, AppName, Version);

        /// <summary>
        /// Every ledger grant and both workflow grants carry Office's id, so checks made for
        /// OtherOffice find no entries.
        /// </summary>
        public Office Office, OtherOffice;
        public User User;

        PermissionSeed()
        {
            var r = Repository.Instance;
            var app = new Application { Name = AppName, Namespace = AppNs, Version = Version };
            r.Applications.Create(app);
            var scope = new Scope { ApplicationID = app.ID, QualifiedName = "Default", Title = "Default" };
            r.Applications.Scopes.Create(scope);
            // 9009 is also the folder name of this user's security log that
            // SecurityLogRecordsChecks reads.
            User = new User { Name = UserName, QualifiedName = UserName, IsActive = true, gnr_Person_Id = 9009 };
            // The stored password is the PasswordToCypher form. Login passes the plain Password.
            User.Password = User.PasswordToCypher(Password);
            r.UserGroupDirectory.Create(User);
            var group = new Group { Name = "i9 tellers", QualifiedName = "i9tellers" };
            r.UserGroupDirectory.Create(group);
            r.UserGroupDirectory.Manage(ManagerAction.Assign, group, User);
            var role = new Role { Name = "i9 poster", QualifiedName = "i9poster", ApplicationID = app.ID };
            r.Applications.Scopes.Roles.Create(role);
            // The role goes to the group and the user is in the group, so the role's grants reach
            // the user through the group.
            r.Applications.Scopes.Roles.Manage(ManagerAction.Assign, role, group);
            Office = new Office { Name = "i9 HQ", IsActive = true, IsMain = true };
            OtherOffice = new Office { Name = "i9 branch", IsActive = true };
            r.Office.Create(Office);
            r.Office.Create(OtherOffice);
            r.Office.Manage(ManagerAction.Assign, User, Office, OtherOffice);
            // Every grant made with this helper uses the ledger's Default scope and Office.
            Action<Actor, ResourceMember, bool?, Rule> grant = (actor, member, access, rule) => r.Permissions.CreatePermission(
                new Permission { Actor = actor, Member = member, Scope = scope, Access = access, Rule = rule, OfficeId = Office.OfficeID });

            // The class resource and its registered operations, from code.
            var ledger = DataFactory.CreateClassResource(app.ID, SourceAddressFactory.CreateClassAddress(typeof(Ledger)));
            r.Applications.Resources.Create(ledger);
            // One operation is created for each method address SourceAddressFactory yields for
            // Ledger.
            var ops = SourceAddressFactory.CreateMethodAddress(typeof(Ledger)).Select(a => DataFactory.CreateOperation(ledger.ID, a)).ToArray();
            r.Applications.Resources.Operations.Create(ops);
            // The leading space and the parenthesis pick the method name, not the return type. For
            // example, " Void(" matches a signature like "Void Void()" but not the leading "Void"
            // of Post's signature. Single throws if zero or several operations match.
            Func<string, Operation> op = name => ops.Single(o => o.Signature.Contains(" " + name + "("));
            grant(role, op("Post"), true, null);
            grant(group, op("Void"), true, null);
            grant(User, op("Void"), false, null);
            var filter = new Rule { ID = Guid.NewGuid(), Name = "i9 own rows", Version = "1", Type = RuleType.TextTemplate,
                Content = "<criteria><i type=\"Text\" value=\"OwnerId = '\"/><i type=\"Variable\" value=\"$login\"/><i type=\"Text\" value=\"'\"/></criteria>" };
            r.RuleDirectory.Create(filter);
            // Access is left null, so the rule decides. This is the entry that makes Audit
            // conditional and that RowFilterFromTextTemplateRule turns into "(OwnerId = '<user
            // id>')".
            grant(group, op("Audit"), null, filter);

            // Use cases, one named as the application; another application shown to nobody.
            foreach (var name in new[] { "i9 Approve", AppName })
            {
                var usecase = new UsecaseResource { ApplicationID = app.ID, Name = name, Namespace = "i9" };
                r.Applications.Resources.Create(usecase);
                var show = new Operation { ResourceID = usecase.ID, Name = "Show", Signature = name + ".Show", Type = (byte)OperationType.UseCase };
                r.Applications.Resources.Operations.Create(show);
                grant(group, show, true, null);
            }
            var hidden = new Application { Name = "i9 Hidden", Namespace = "i9 Hidden", Version = Version };
            r.Applications.Create(hidden);
            // This application has a use case but no grants.
            r.Applications.Resources.Create(new UsecaseResource { ApplicationID = hidden.ID, Name = "i9 Hidden", Namespace = "i9" });

            // The screen, registered from its view definition provider.
            var view = DataFactory.CreateViewResource(app.ID, SourceAddressFactory.CreateViewAddress(typeof(LedgerForm))[0]);
            r.Applications.Resources.Create(view);
            var post = new Operation { ResourceID = view.ID, Name = "btnPost", Signature = "btnPost.Enabled", Type = (byte)OperationType.VirtualMember };
            var @void = new Operation { ResourceID = view.ID, Name = "btnVoid", Signature = "btnVoid.Enabled", Type = (byte)OperationType.VirtualMember };
            r.Applications.Resources.Operations.Create(post, @void);
            grant(role, post, true, null);
            grant(group, @void, false, null);

            // The human workflow application and a workflow of it.
            var hwfms = new Application { Name = "Human Workflow Management System", Namespace = "http://EnterpriseFramework/HWFMS", Version = Version };
            r.Applications.Create(hwfms);
            var hwfmsScope = new Scope { ApplicationID = hwfms.ID, QualifiedName = "Default", Title = "Default" };
            r.Applications.Scopes.Create(hwfmsScope);
            var workflow = DataFactory.CreateWorkflowResource(hwfms.ID, SourceAddressFactory.CreateWorkflowAddress("i9.wf", "i9 Approval", "2"));
            r.Applications.Resources.Create(workflow);
            var sign = new Operation { ResourceID = workflow.ID, Name = "Sign", Signature = "Sign", Type = (byte)OperationType.WorkflowActivity };
            var reject = new Operation { ResourceID = workflow.ID, Name = "Reject", Signature = "Reject", Type = (byte)OperationType.WorkflowActivity };
            r.Applications.Resources.Operations.Create(sign, reject);
            r.Permissions.CreatePermission(new Permission { Actor = User, Member = sign, Scope = hwfmsScope, Access = true, OfficeId = Office.OfficeID });
            r.Permissions.CreatePermission(new Permission { Actor = role, Member = reject, Scope = hwfmsScope, Access = false, OfficeId = Office.OfficeID });
        }

        /// <summary>
        /// Logs in on this thread; the thread's permission cache of an earlier test's login goes.
        /// </summary>
        public LoginCredential Login()
        {
            PermissionCache.Instance.ClearCache();
            return LoginCredentialManager.CreateEnterpriseFrameworkLogin(UserName, Password, true);
        }
    }

    [Collection("SecurityServer")]
    public class PermissionJobTests
    {
        /// <summary>
        /// Every test instance shares the one seed from Get.
        /// </summary>
        readonly PermissionSeed _seed = PermissionSeed.Get();

        static System.Reflection.MethodInfo M(string name) { return typeof(Ledger).GetMethod(name); }

        // Class and method permission from what the user, its group and the group's role
        // were granted, under each strategy and missing-attitude mode.
        [Fact]
        public void ClassPermissionFollowsGrants()
        {
            var login = _seed.Login();
            // The values are for Post, Void and Read in order, with {0} filled in as Read's
            // result. Read has no entry, so it follows the attitude. For example, Shallow with
            // Pessimistic expects "True True False", while Strict and ExceptionByUser let the
            // user's own deny refuse Void.
            var expected = new Dictionary<OverridenMode, string>
            {
                { OverridenMode.Strict, "True False {0}" },
                { OverridenMode.ExceptionByUser, "True False {0}" },
                { OverridenMode.Shallow, "True True {0}" },
            };
            foreach (var mode in expected.Keys)
                foreach (var attitude in new[] { MissingAttitudeMode.Pessimistic, MissingAttitudeMode.Optimistic })
                {
                    var permission = new PolicyPermission(PermissionSeed.App, mode, attitude);
                    var got = string.Join(" ", new[] { "Post", "Void", "Read" }.Select(n => permission.CheckDemand(login, typeof(Ledger), M(n))));
                    Assert.Equal(string.Format(expected[mode], attitude == MissingAttitudeMode.Optimistic), got);
                }

            // With the default policy, Post passes, and both the unentried Read and the denied
            // Void throw PermissionException.
            var classPermission = new ClassPermission(PermissionSeed.App);
            new Ledger().Post(classPermission, login);
            Assert.Throws<PermissionException>(() => new Ledger().Read(classPermission, login));
            Assert.Throws<PermissionException>(() => classPermission.Demand(login, typeof(Ledger), M("Void")));
            Assert.True(classPermission.IsConditionalPermission(login, typeof(Ledger), null, M("Audit")));
            Assert.False(classPermission.IsConditionalPermission(login, typeof(Ledger), null, M("Post")));
            // The callback receives the operation, its name and the rule text, and its verdict
            // decides the rule entry. Here it checks for Audit and $login and allows; the next
            // line's callback returns false and refuses.
            Assert.True(classPermission.CheckDemand(login, typeof(Ledger), M("Audit"), null, (op, name, rule) => name == "Audit" && rule.Contains("$login")));
            Assert.False(classPermission.CheckDemand(login, typeof(Ledger), M("Audit"), null, (op, name, rule) => false));
            // With "Journal" passed as the fourth argument, Post is refused even though the same
            // call without it allows Post.
            Assert.False(classPermission.CheckDemand(login, typeof(Ledger), M("Post"), "Journal", null));
        }

        // Use-case permission with and without an office, and what the client layer shows.
        [Fact]
        public void UseCasePermissionFollowsGrants()
        {
            var login = _seed.Login();
            var useCases = new UseCasePermission(PermissionSeed.App);
            Assert.True(useCases.CheckDemand(login, "i9 Approve"));
            Assert.False(useCases.CheckDemand(login, "i9 Unknown"));
            // The use case is granted under Office only, so the check made for OtherOffice fails.
            Assert.True(useCases.CheckDemand(_seed.Office.OfficeID, login, "i9 Approve"));
            Assert.False(useCases.CheckDemand(_seed.OtherOffice.OfficeID, login, "i9 Approve"));
            Assert.True(UseCaseSecurityHelper.CanShowApplication(login, PermissionSeed.AppName));
            Assert.False(UseCaseSecurityHelper.CanShowApplication(login, "i9 Hidden"));
            Assert.False(UseCaseSecurityHelper.CanShowApplication(_seed.OtherOffice.OfficeID, login, PermissionSeed.AppName));
            Assert.True(UseCaseSecurityHelper.CanShow(_seed.Office.OfficeID, login, "i9 Approve", PermissionSeed.AppName));
            Assert.False(UseCaseSecurityHelper.CanShow(login, "i9 Approve", "i9 Hidden"));
            // Looking up "I9 LEDGER" in a different case still finds the seeded application.
            Assert.Equal(PermissionSeed.AppNs, UseCaseSecurityHelper.GetSecurityApplication("I9 LEDGER").Namespace);
        }

        // The view permission sets each view item from its operation's grant, negated
        // items inverted, grid items from the operation of their name.
        [Fact]
        public void ViewPermissionSetsItems()
        {
            var login = _seed.Login();
            var form = new LedgerForm();
            var permission = new ViewPermission(PermissionSeed.App, form);
            Func<IList<IViewItem>, string> values = items => string.Join(" ", items.Select(i => i.Value));
            // btnPost is true from the role grant and btnVoid false from the group deny, so the
            // negated btnVoid shows True. In the grid, colNote, with no operation, stays False.
            permission.Demand(login);
            Assert.Equal("True False True", values(form.Items));
            Assert.Equal("True False", values(form.Grid));
            // Returns the grants of the view's operations. The third value is false even though
            // the negated item shows True.
            Assert.Equal(new[] { true, false, false }, permission.CheckDemand(login));
            // Item values now follow these results, with negation still applied. The grid's
            // btnPost takes the first result, False.
            permission.ApplyResults(new[] { false, true, true });
            Assert.Equal("False True False", values(form.Items));
            Assert.Equal("False False", values(form.Grid));
        }

        // Workflow activities from the grants, an activity with no entry and an unknown
        // workflow allowed (the workflow permission is optimistic).
        [Fact]
        public void HumanWorkflowPermissionFollowsGrants()
        {
            var login = _seed.Login();
            Func<string, Operation> activity = name => new Operation { Name = name, Signature = name, Type = (byte)OperationType.WorkflowActivity };
            var requested = new[] { activity("Sign"), activity("Reject"), activity("Archive") };
            var known = new HumanWorkflowPermission(SourceAddressFactory.CreateWorkflowAddress("i9.wf", "i9 Approval", "2"));
            // Sign is granted to the user and Reject denied to the role. Archive has no entry and
            // is allowed.
            Assert.Equal(new[] { true, false, true }, known.CheckAccess(login, requested));
            var unknown = new HumanWorkflowPermission(SourceAddressFactory.CreateWorkflowAddress("i9.wf", "i9 Other", "2"));
            // A workflow the repository does not know allows every activity.
            Assert.Equal(new[] { true, true, true }, unknown.CheckAccess(login, requested));
        }

        // The row filter of the TextTemplate rules on an operation, $login giving the user.
        [Fact]
        public void RowFilterFromTextTemplateRule()
        {
            var login = _seed.Login();
            // The resource and operation are built from code with id 0, so CheckPermission has to
            // find them by their addresses.
            var audit = DataFactory.CreateOperation(0, SourceAddressFactory.CreateMethodAddress(M("Audit")));
            var ledger = DataFactory.CreateClassResource(0, SourceAddressFactory.CreateClassAddress(typeof(Ledger)));
            var app = Repository.Instance.Applications.Read(new Application { Name = PermissionSeed.AppName, Namespace = PermissionSeed.AppNs, Version = PermissionSeed.Version });
            var results = Repository.Instance.Permissions.CheckPermission(login.CurrentOffice.OfficeID, "Default", app, new Resource[] { ledger }, new[] { audit });
            Assert.Equal("(OwnerId = '" + login.User.ID + "')", new TextTemplateEngineGateway(login).Execute(results));
            // With no results, the filter is "1=1".
            Assert.Equal("1=1", new TextTemplateEngineGateway(login).Execute(new PermissionResult[0]));
        }

        // With permissionLog on, checks are written to the user's security log and
        // management calls to the common one.
        [Fact]
        public void SecurityLogRecordsChecks()
        {
            var login = _seed.Login();
            // Set a second earlier, so log files written within the same second as the check still
            // count.
            var started = DateTime.Now.AddSeconds(-1);
            new ClassPermission(PermissionSeed.App).CheckDemand(login, typeof(Ledger), M("Audit"));
            Repository.Instance.Permissions.List(login.User);
            // The logger writes backslashed paths (MONO_IOMAP maps them; without it they are names).
            Func<string, string> newest = dir => string.Concat(Directory.GetFiles(Path.GetDirectoryName(Environment.CurrentDirectory), "*.txt", SearchOption.AllDirectories)
                .Where(f => f.Replace('\\', '/').StartsWith(Environment.CurrentDirectory + dir) && File.GetLastWriteTime(f) >= started).Select(File.ReadAllText));
            // The folder named after the seeded user's gnr_Person_Id, 9009.
            var userLog = newest("/permisionLog/9009/");
            Assert.Contains("Action:CheckAccessCore", userLog);
            Assert.Contains("Operation Name:Audit", userLog);
            Assert.Contains("Action:List", newest("/permisionLog/"));
        }

        // FilterArray keeps the items whose result is the opposite of the filter condition.
        [Fact]
        public void FilterArrayKeepsByResult()
        {
            var results = new[] { true, false, true };
            // Results are true, false, true, so with false as the condition, a and c are kept.
            Assert.Equal(new[] { "a", "c" }, new ClassPermission(PermissionSeed.App).FilterArray(false, results, new[] { "a", "b", "c" }));
            // The results array is left unchanged by the call.
            Assert.Equal(new[] { true, false, true }, results);
        }

        // A workflow resource not yet stored needs its version before its permissions are checked.
        [Fact]
        public void WorkflowResourceNeedsVersion()
        {
            var login = _seed.Login();
            var app = Repository.Instance.Applications.Read(new Application { Name = PermissionSeed.AppName });
            var sign = new Operation { Name = "Sign", Signature = "Sign", Type = (byte)OperationType.WorkflowActivity };
            // The WorkflowResource has a name and namespace but no version, and the check throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => Repository.Instance.Permissions.CheckPermission(login.CurrentOffice.OfficeID, "Default", app,
                new Resource[] { new WorkflowResource { Name = "i9 Approval", Namespace = "i9.wf" } }, new[] { sign }));
        }
    }
}
