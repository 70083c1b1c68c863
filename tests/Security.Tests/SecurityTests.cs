/*
 * Integration tests run the security client API against a separately started SecurityServer.exe
 * process. SecurityServerFixture makes a temporary home folder and starts the server from it, with
 * BaseAddress and MultiSessionLogin rewritten in its appSettings. On dispose it stops the process
 * and deletes the folder. The SecurityServer collection shares that fixture with every test class
 * marked for it, so all tests talk to one long-lived server. Each test builds its own users,
 * groups, offices, applications and roles through helpers that name everything with Unique. Tests
 * that log in end with LoginCredentialManager.Logout, most of them in a finally block, because
 * CurrentLogin and PermissionCache persist from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;
using Common.sec.Exceptions;
using EnterpriseFramework.Security;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management;
using Xunit;
using Task = EnterpriseFramework.Security.Common.Data.Task;

namespace Security.Tests
{
    /// <summary>
    /// Runs the security services' stand-in as its README command does (mono SecurityServer.exe
    /// console), from a copy whose config serves the ports of this assembly's client endpoints
    /// (port 28191) and refuses a second session of a user; Enter stops it.
    /// </summary>
    public sealed class SecurityServerFixture : IDisposable
    {
        /// <summary>
        /// The running server process, stopped and disposed in Dispose.
        /// </summary>
        readonly Process _process;
        /// <summary>
        /// Folder handed to Hosted.Start as the server's home; Dispose deletes it recursively.
        /// </summary>
        readonly string _home;

        public SecurityServerFixture()
        {
            // The "N" format writes the Guid as 32 hex digits without hyphens, so every fixture
            // instance gets a fresh folder named SecurityServer- plus those digits under the temp
            // path.
            _home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SecurityServer-" + Guid.NewGuid().ToString("N"))).FullName;
            string started;
            _process = Hosted.Start(_home, "SecurityServer.exe", config =>
            {
                // The lambda edits the configuration before the server starts. Only the two keys
                // tested below are rewritten, and every other appSettings entry keeps its value.
                // Each child of appSettings is expected to carry a key attribute.
                foreach (var setting in config.Root.Element("appSettings").Elements())
                {
                    var key = setting.Attribute("key").Value;
                    if (key == "BaseAddress") setting.Attribute("value").Value = "http://localhost:28191/Security/";
                    // With false the server turns away a second open session of the same user,
                    // which Logout_IsHeardByTheService_AndClearsLoginAndPermissionCache depends
                    // on.
                    if (key == "MultiSessionLogin") setting.Attribute("value").Value = "false";
                }
            }, out started);
        }

        public void Dispose()
        {
            // Stop sits inside try so the process handle is disposed and the folder is removed
            // even when stopping throws.
            try
            {
                Hosted.Stop(_process);
            }
            finally
            {
                _process.Dispose();
                Directory.Delete(_home, true);
            }
        }
    }

    /// <summary>
    /// xUnit creates one instance of each fixture for the whole collection and disposes both after
    /// its last test. Tests therefore share one server and see the data earlier tests left in it.
    /// </summary>
    [CollectionDefinition("SecurityServer")]
    public class SecurityServerCollection : ICollectionFixture<SecurityServerFixture>, ICollectionFixture<ChatServerFixture> { }

    /// <summary>
    /// Logins through LoginCredentialManager and the managers of Repository.Instance, against the
    /// stand-in; each test makes its own users, offices and applications.
    /// </summary>
    [Collection("SecurityServer")]
    public class SecurityTests
    {
        /// <summary>
        /// Shortcut to the singleton whose managers every test goes through.
        /// </summary>
        static Repository R { get { return Repository.Instance; } }
        static IRoleManager Roles { get { return R.Applications.Scopes.Roles; } }

        /// <summary>
        /// Appends the first 8 hex digits of a new Guid, so "user" becomes "user" plus 8 hex
        /// digits. Names stay distinct on a server that outlives each test.
        /// </summary>
        static string Unique(string name) { return name + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Assert.Equal compares sequences element by element, so both sides are sorted first. That
        /// makes the comparison ignore order while still counting duplicates. T must be orderable
        /// by the default comparer.
        /// </summary>
        static IEnumerable<T> Set<T>(IEnumerable<T> items) { return items.OrderBy(i => i); }

        /// <summary>
        /// Builds and stores a user whose login password is "pw"; name lets a test pick the exact
        /// QualifiedName, as the Windows login test does.
        /// </summary>
        static User NewUser(bool active = true, string name = null)
        {
            var user = new User { QualifiedName = name ?? Unique("user"), IsActive = active };
            // Login calls pass the plain "pw", while the stored Password is whatever
            // PasswordToCypher makes of it.
            user.Password = user.PasswordToCypher("pw");
            // Create is expected to set user.ID on this object, since the tests compare against it
            // afterwards.
            R.UserGroupDirectory.Create(user);
            return user;
        }

        static Group NewGroup(params User[] users)
        {
            var group = new Group { QualifiedName = Unique("group") };
            R.UserGroupDirectory.Create(group);
            // Membership is assigned only when users are given, so a call with no users makes an
            // empty group.
            if (users.Length > 0) R.UserGroupDirectory.Manage(ManagerAction.Assign, group, users);
            return group;
        }

        static Office NewOffice(bool main, params User[] users)
        {
            var office = new Office { Name = Unique("office"), IsActive = true, IsMain = main };
            R.Office.Create(office);
            // Links users to the office in the same call; main decides IsMain, which drives the
            // login's CurrentOffice.
            if (users.Length > 0) R.Office.Manage(ManagerAction.Assign, office, users);
            return office;
        }

        static Application NewApplication()
        {
            var application = new Application { Name = Unique("app"), Namespace = "Security.Tests", Version = "1.0" };
            R.Applications.Create(application);
            // Each application gets exactly one scope here, named Scope.DefaultApplicationScope.
            // Tests that call Scopes.List(application).Single() rely on this.
            R.Applications.Scopes.Create(new Scope { ApplicationID = application.ID, QualifiedName = Scope.DefaultApplicationScope });
            return application;
        }

        static Role NewRole(Application application)
        {
            var role = new Role { QualifiedName = Unique("role"), ApplicationID = application.ID };
            Roles.Create(role);
            return role;
        }

        [Fact]
        public void PasswordLogin_FillsTheCredential_CountsFailures_AndLocks()
        {
            var application = NewApplication();
            var user = NewUser();
            var group = NewGroup(user);
            // Builds a chain user → group → middle → top, plus direct assigned straight to the
            // user.
            Role top = NewRole(application), middle = NewRole(application), direct = NewRole(application);
            Roles.Manage(ManagerAction.Assign, top, middle);
            Roles.Manage(ManagerAction.Assign, new[] { middle }, group);
            Roles.Manage(ManagerAction.Assign, direct, user);
            // The user gets one main and one non-main office. The extra main office below is
            // linked to nobody and must not appear in the login.
            Office other = NewOffice(false, user), main = NewOffice(true, user);
            NewOffice(true);
            var name = user.QualifiedName;

            // With true, the returned credential is expected to become
            // LoginCredential.CurrentLogin, as the next assert checks.
            var login = LoginCredentialManager.CreateEnterpriseFrameworkLogin(name, "pw", true);
            Assert.Same(login, LoginCredential.CurrentLogin);
            Assert.Equal(user.ID, login.User.ID);
            // RoleHierarchy holds the group's ID as well as every role reached through it, plus
            // the directly assigned role.
            Assert.Equal(Set(new[] { group.ID, middle.ID, top.ID, direct.ID }), Set(login.RoleHierarchy));
            Assert.Equal(Set(new[] { other.OfficeID, main.OfficeID }), Set(login.Offices.Select(o => o.OfficeID)));
            // Of the user's two offices, the one created with IsMain true becomes CurrentOffice.
            Assert.Equal(main.OfficeID, login.CurrentOffice.OfficeID);

            var withPolicy = LoginCredentialManager.CreateEnterpriseFrameworkLoginWithPolicy(name, "pw", true);
            // This policy-checked login is the user's first, so the MultiSessionLogin entry
            // reports "allow".
            Assert.Equal("allow", withPolicy.CredentialPolicyList.Single(p => p.PolicyName == "MultiSessionLogin").Result);
            Assert.Equal(user.ID, withPolicy.LoginCredential.User.ID);
            // Logs out before the key-based logins so each one starts without a current login.
            LoginCredentialManager.Logout();
            Assert.Equal(user.ID, LoginCredentialManager.CreateEnterpriseFrameworkLogin(name, "pw", true, "key").User.ID);
            Assert.Equal(user.ID, LoginCredentialManager.CreateEnterpriseFrameworkLoginByKey(name, "pw", true).User.ID);
            LoginCredentialManager.Logout();

            // An unknown name fails with UserNotFound and leaves the real user's failure count
            // untouched.
            var unknown = Assert.Throws<AuthenticationException>(() => LoginCredentialManager.CreateEnterpriseFrameworkLogin(Unique("nobody"), "pw", false));
            Assert.Equal(AuthenticationFailureReason.UserNotFound, unknown.Reason);
            // Three wrong passwords each fail with WrongPassword. The fourth attempt then throws
            // the lock exception even with the right password, and reports a 15-minute wait.
            for (int i = 0; i < 3; i++)
            {
                var wrong = Assert.Throws<AuthenticationException>(() => LoginCredentialManager.CreateEnterpriseFrameworkLoginWithPolicy(name, "wrong", false));
                Assert.Equal(AuthenticationFailureReason.WrongPassword, wrong.Reason);
            }
            var locked = Assert.Throws<AuthenticationLockUserException>(() => LoginCredentialManager.CreateEnterpriseFrameworkLogin(name, "pw", false));
            Assert.Equal(15, locked.WaitMinutes);

            // A second user repeats the lock through the plain login, showing that both login
            // paths add to the same failure count.
            var guesser = NewUser();
            NewOffice(true, guesser);
            for (int i = 0; i < 3; i++)
                Assert.Throws<AuthenticationException>(() => LoginCredentialManager.CreateEnterpriseFrameworkLogin(guesser.QualifiedName, "wrong", false));
            Assert.Throws<AuthenticationLockUserException>(() => LoginCredentialManager.CreateEnterpriseFrameworkLogin(guesser.QualifiedName, "pw", false));
        }

        [Fact]
        public void WindowsLogin_TakesTheCurrentPrincipal()
        {
            var identity = WindowsIdentity.GetCurrent();
            var user = NewUser(name: identity.Name);
            NewOffice(true, user);
            // The thread principal is saved and restored in finally so later tests on this thread
            // keep their own identity.
            var previous = Thread.CurrentPrincipal;
            try
            {
                Thread.CurrentPrincipal = new WindowsPrincipal(identity);
                // CreateWindowsLogin reads Thread.CurrentPrincipal, so the user created under
                // identity.Name is the one found.
                var login = LoginCredentialManager.CreateWindowsLogin(true);
                Assert.Equal(user.ID, login.User.ID);
                Assert.Equal(identity.AuthenticationType, login.AuthenticationType);
                Assert.Same(login, LoginCredential.CurrentLogin);

                // An unnamed generic principal matches no user, so the login fails.
                Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(""), new string[0]);
                Assert.Throws<AuthenticationException>(() => LoginCredentialManager.CreateWindowsLogin(false));
            }
            finally
            {
                Thread.CurrentPrincipal = previous;
                LoginCredentialManager.Logout();
            }
        }

        [Fact]
        public void Logout_IsHeardByTheService_AndClearsLoginAndPermissionCache()
        {
            var user = NewUser();
            NewOffice(true, user);
            LoginCredentialManager.CreateEnterpriseFrameworkLoginWithPolicy(user.QualifiedName, "pw", true);
            // After a login, the permission cache reports the same user.
            Assert.Equal(user.ID, PermissionCache.Instance.GetUser().ID);
            // The stand-in of the tests refuses a second session while the first is open.
            Assert.Throws<Exception>(() => LoginCredentialManager.CreateEnterpriseFrameworkLoginWithPolicy(user.QualifiedName, "pw", true));

            // Logout has to reach the server as well as clear local state. Only then can the
            // policy-checked login below succeed instead of being refused as a second session.
            LoginCredentialManager.Logout();
            Assert.Null(LoginCredential.CurrentLogin);
            Assert.Null(PermissionCache.Instance.GetUser());
            Assert.NotNull(LoginCredentialManager.CreateEnterpriseFrameworkLoginWithPolicy(user.QualifiedName, "pw", true).LoginCredential);
            LoginCredentialManager.Logout();
        }

        /// <summary>
        /// A login replaces the thread's user and its cached permissions, even after a login that
        /// was not made current and a logout.
        /// </summary>
        [Fact]
        public void Login_ReplacesTheThreadsUserAndCachedPermissions()
        {
            var application = NewApplication();
            var scope = R.Applications.Scopes.List(application).Single();
            User pam = NewUser(), quin = NewUser();
            var office = NewOffice(true, pam, quin);
            var invoice = NewClass(application);
            var approve = NewOperation(invoice, "Approve");
            R.Permissions.CreatePermission(new Permission { Actor = pam, Member = approve, Scope = scope, Access = true, OfficeId = office.OfficeID });
            // A lambda, so each call checks again with whatever login is current at that moment.
            Func<PermissionResult[]> check = () => R.Permissions.CheckPermission(office.OfficeID, scope.QualifiedName, application, new Resource[] { invoice }, new[] { approve });

            // Only pam holds the permission, and this login is made with false.
            LoginCredentialManager.CreateEnterpriseFrameworkLoginWithPolicy(pam.QualifiedName, "pw", false);
            Assert.Single(check());
            // An application given only by name, namespace and version, without an ID, finds the
            // same permission.
            var byIdentity = new Application { Name = application.Name, Namespace = application.Namespace, Version = application.Version };
            Assert.Single(R.Permissions.CheckPermission(office.OfficeID, scope.QualifiedName, byIdentity, new Resource[] { invoice }, new[] { approve }));
            LoginCredentialManager.Logout();
            LoginCredentialManager.CreateEnterpriseFrameworkLogin(quin.QualifiedName, "pw", true);
            try
            {
                // quin has no permission, so the same check now comes back empty.
                Assert.Empty(check());
            }
            finally
            {
                LoginCredentialManager.Logout();
            }
        }

        [Fact]
        public void RoleAndOfficeSelection_AndTheUsersDirectory()
        {
            var application = NewApplication();
            var user = NewUser();
            var role = NewRole(application);
            Roles.Manage(ManagerAction.Assign, role, user);
            Office main = NewOffice(true, user), second = NewOffice(false, user);
            var login = LoginCredentialManager.CreateEnterpriseFrameworkLogin(user.QualifiedName, "pw", true);
            try
            {
                // Only a role the user holds can be selected; an unknown Guid throws
                // CredentialException.
                LoginCredentialManager.SetLoginRole(role.ID);
                Assert.Equal(role.ID, login.SelectedRole);
                Assert.Throws<CredentialException>(() => LoginCredentialManager.SetLoginRole(Guid.NewGuid()));
                LoginCredentialManager.ClearLoginRole();
                // Clearing resets SelectedRole to Guid.Empty.
                Assert.Equal(Guid.Empty, login.SelectedRole);

                // The office can be switched to any of the user's offices, not only the main one.
                login.SetCurrentOffice(second.OfficeID);
                Assert.Equal(second.OfficeID, login.CurrentOffice.OfficeID);
                Assert.Equal(Set(new[] { main.OfficeID, second.OfficeID }), Set(LoginCredentialManager.Offices.Select(o => o.OfficeID)));

                var entry = LoginCredentialManager.Users.Single(u => u.ID_Guid == user.ID);
                Assert.Equal(user.QualifiedName, entry.QualifiedName);
                // Assert.Same checks that lookups by Guid and by ID_Long return the very instance
                // found in Users.
                Assert.Same(entry, LoginCredentialManager.GetUser(user.ID));
                Assert.Same(entry, LoginCredentialManager.GetUser(entry.ID_Long));
                Assert.Equal(user.ID, LoginCredentialManager.GetUserGuidId(entry.ID_Long));
            }
            finally
            {
                LoginCredentialManager.Logout();
            }
        }

        [Fact]
        public void UsersAndGroups_AreManagedBothWays()
        {
            var directory = R.UserGroupDirectory;
            User active = NewUser(), inactive = NewUser(active: false);
            // Read by QualifiedName alone returns the full stored user with its ID.
            var read = (User)directory.Read(new User { QualifiedName = active.QualifiedName });
            Assert.Equal(active.ID, read.ID);
            read.Description = "changed";
            // Update names the property to write, here only Description.
            directory.Update(read, "Description");
            Assert.Equal("changed", directory.Read(new User { ID = active.ID }).Description);
            Assert.Contains(active.ID, directory.GetUserList().Select(u => u.ID));
            Assert.Contains(inactive.ID, directory.GetUserList().Select(u => u.ID));
            // GetUserList() returns all users, true only active ones and false only inactive ones.
            Assert.Contains(active.ID, directory.GetUserList(true).Select(u => u.ID));
            Assert.DoesNotContain(inactive.ID, directory.GetUserList(true).Select(u => u.ID));
            Assert.Contains(inactive.ID, directory.GetUserList(false).Select(u => u.ID));
            Assert.DoesNotContain(active.ID, directory.GetUserList(false).Select(u => u.ID));

            Group first = NewGroup(active, inactive), second = NewGroup();
            // Manage accepts user-then-group here as well as group-then-users in NewGroup; both
            // directions build the same membership.
            directory.Manage(ManagerAction.Assign, inactive, second);
            Assert.Equal(Set(new[] { active.ID, inactive.ID }), Set(directory.List(first).Select(u => u.ID)));
            Assert.Equal(Set(new[] { first.ID, second.ID }), Set(directory.List(inactive).Select(g => g.ID)));
            // Release works in both directions too: first loses active, and inactive leaves
            // second.
            directory.Manage(ManagerAction.Release, first, active);
            directory.Manage(ManagerAction.Release, inactive, second);
            Assert.Equal(new[] { inactive.ID }, directory.List(first).Select(u => u.ID));
            Assert.Equal(new[] { first.ID }, directory.List(inactive).Select(g => g.ID));
            Assert.Contains(second.ID, directory.GetGroupList().Select(g => g.ID));

            // One Delete call removes a user and a group together.
            directory.Delete(active, second);
            // A deleted user's Read reaches the caller as the WCF FaultException carrying
            // ActorNotFoundException.
            Assert.Throws<FaultException<ActorNotFoundException>>(() => directory.Read(new User { ID = active.ID }));
            Assert.DoesNotContain(second.ID, directory.GetGroupList().Select(g => g.ID));
        }

        [Fact]
        public void Roles_AreAssignedBothWays_AndMakeAHierarchy()
        {
            var application = NewApplication();
            Role parent = NewRole(application), child = NewRole(application), grandchild = NewRole(application);
            var user = NewUser();
            var group = NewGroup();
            // child and group become actors of parent. In the array form below, the roles come
            // first and the actor last, so grandchild is placed under child and user under
            // grandchild.
            Roles.Manage(ManagerAction.Assign, parent, child, group);
            Roles.Manage(ManagerAction.Assign, new[] { child }, grandchild);
            Roles.Manage(ManagerAction.Assign, new[] { grandchild }, user);

            Assert.Equal(Set(new[] { child.ID, group.ID }), Set(Roles.ListActorsOfRole(parent).Select(a => a.ID)));
            // ListHierarchy walks upward from user through every ancestor role.
            Assert.Equal(Set(new[] { grandchild.ID, child.ID, parent.ID }), Set(Roles.ListHierarchy(user)));
            Assert.Equal(new[] { parent.ID }, Roles.ListDirectParentRolesOfActor(child).Select(r => r.ID));
            // Only roles count as children, so group, although an actor of parent, is not listed.
            Assert.Equal(Set(new[] { child.ID, grandchild.ID }), Set(Roles.ListAllChildRolesOfRole(parent).Select(r => r.ID)));
            Assert.Equal(Set(new[] { grandchild.ID, child.ID, parent.ID }), Set(Roles.ListAllParentRolesOfActor(user).Select(r => r.ID)));
            // group sits under parent only, yet the result holds child with grandchild as its
            // Childs entry.
            var below = Roles.ListRolesOfActor(group);
            Assert.Equal(grandchild.ID, below.Single(r => r.ID == child.ID).Childs.Single().ID);

            child.Description = "changed";
            Roles.Update(child, "Description");
            Assert.Equal("changed", Roles.ReadAll().Single(r => r.ID == child.ID).Description);
            Roles.Manage(ManagerAction.Release, parent, group);
            Roles.Manage(ManagerAction.Release, new[] { grandchild }, user);
            Assert.Equal(new[] { child.ID }, Roles.ListActorsOfRole(parent).Select(a => a.ID));
            // Releasing the user's only role empties its hierarchy, including the roles above it.
            Assert.Empty(Roles.ListHierarchy(user));
            Roles.Delete(grandchild);
            Assert.DoesNotContain(grandchild.ID, Roles.ReadAll().Select(r => r.ID));
            // Deleting grandchild also drops it from parent's descendants.
            Assert.Equal(new[] { child.ID }, Roles.ListAllChildRolesOfRole(parent).Select(r => r.ID));
        }

        [Fact]
        public void Offices_AndTheirUsers_AreManagedBothWays()
        {
            User first = NewUser(), second = NewUser();
            Office office = NewOffice(false, first), other = NewOffice(true);
            // A user followed by offices links that user to each of the offices.
            R.Office.Manage(ManagerAction.Assign, second, office, other);
            Assert.Equal(Set(new[] { first.ID, second.ID }), Set(R.Office.GetUserListByOffice(office).Select(u => u.ID)));
            Assert.Equal(Set(new[] { office.OfficeID, other.OfficeID }), Set(R.Office.GetList(second, true).Select(o => o.OfficeID)));

            other.IsActive = false;
            // Update without property names saves the whole office, including the IsActive change.
            R.Office.Update(other);
            // GetList(user, true) lists only active offices, false lists all of them, and the
            // overloads without a user do the same across all offices.
            Assert.Equal(new[] { office.OfficeID }, R.Office.GetList(second, true).Select(o => o.OfficeID));
            Assert.Equal(2, R.Office.GetList(second, false).Length);
            Assert.DoesNotContain(other.OfficeID, R.Office.GetList(true).Select(o => o.OfficeID));
            Assert.Contains(other.OfficeID, R.Office.GetList(false).Select(o => o.OfficeID));

            R.Office.Manage(ManagerAction.Release, office, first);
            R.Office.Manage(ManagerAction.Release, second, other);
            Assert.Equal(new[] { second.ID }, R.Office.GetUserListByOffice(office).Select(u => u.ID));
            R.Office.Delete(office);
            // other was released and office deleted, so second is left with no offices at all.
            Assert.Empty(R.Office.GetList(second, false));
        }

        [Fact]
        public void ViewDefinitions_AreCreatedReadListedUpdatedAndDeleted()
        {
            var views = R.ViewDefinition;
            var view = new ViewDefinition { Name = Unique("view"), Namespace = "Security.Tests", Version = "1", ViewItems = new List<ViewItem> { new ViewItem { Name = "Title" } } };
            views.Create(view);
            // Create sets the new ID on the passed object.
            Assert.NotEqual(0, view.ID);
            // Read is given an empty ViewItems list, which comes back holding the stored items.
            var read = views.Read(new ViewDefinition { ID = view.ID, ViewItems = new List<ViewItem>() });
            Assert.Equal(view.Name, read.Name);
            Assert.Equal("Title", read.ViewItems.Single().Name);
            Assert.Equal(view.ID, views.ReadByName(view.Name, "Security.Tests").ID);
            Assert.Contains(view.ID, views.List().Select(v => v.ID));

            view.Description = "changed";
            views.Update(view, "Description");
            Assert.Equal("changed", views.ReadByName(view.Name, "Security.Tests").Description);
            views.Delete(view);
            Assert.DoesNotContain(view.ID, views.List().Select(v => v.ID));
            // After deletion, ReadByName returns null instead of throwing.
            Assert.Null(views.ReadByName(view.Name, "Security.Tests"));
        }

        static ClassResource NewClass(Application application)
        {
            var resource = new ClassResource { ApplicationID = application.ID, Name = Unique("Invoice"), Namespace = "Sales", Assembly = "Sales.dll" };
            R.Applications.Resources.Create(resource);
            return resource;
        }

        static Operation NewOperation(Resource resource, string name)
        {
            // The signature is the name plus "()", for example "Approve()", which later asserts
            // compare against.
            var operation = new Operation { ResourceID = resource.ID, Name = name, Signature = name + "()", Type = (byte)OperationType.ClassMethod };
            R.Applications.Resources.Operations.Create(operation);
            return operation;
        }

        static Task NewTask(Scope scope, params Operation[] operations)
        {
            var task = new Task { Name = Unique("task"), Title = "Approving", Scope = scope };
            // The operation list starts empty; operations are linked afterwards through Manage,
            // and only when some are given.
            task.SetOperations(new Operation[0]);
            R.Applications.Scopes.Tasks.Create(task);
            if (operations.Length > 0) R.Applications.Scopes.Tasks.Manage(ManagerAction.Assign, task, operations);
            return task;
        }

        [Fact]
        public void Applications_Scopes_Resources_Operations_Tasks_AndRules()
        {
            var applications = R.Applications;
            var application = NewApplication();
            Assert.Contains(application.ID, applications.List().Select(a => a.ID));
            // Read by name alone fills DefaultScope, whose name is the one NewApplication gave it.
            Assert.Equal(Scope.DefaultApplicationScope, applications.Read(new Application { Name = application.Name }).DefaultScope.QualifiedName);
            application.Description = "changed";
            applications.Update(application, "Description");
            Assert.Equal("changed", applications.List().First(a => a.ID == application.ID).Description);
            Assert.Equal("changed", applications.Read(new Application { Name = application.Name }).Description);
            var sales = new Scope { ApplicationID = application.ID, QualifiedName = "Sales" };
            applications.Scopes.Create(sales);
            // Re-read from the list so sales carries the stored ID that NewTask and Delete use
            // later.
            sales = applications.Scopes.List(application).Single(s => s.QualifiedName == "Sales");
            Assert.Equal(2, applications.Scopes.List(application).Length);

            var resources = applications.Resources;
            var invoice = NewClass(application);
            var view = new ViewResource { ApplicationID = application.ID, Name = Unique("Form"), Namespace = "Sales", InstanceIdentifier = "main" };
            var flow = new WorkflowResource { ApplicationID = application.ID, Name = Unique("Flow"), Namespace = "Sales", Version = "2" };
            resources.Create(view);
            resources.Create(flow);
            Assert.Equal(Set(new[] { invoice.ID, view.ID, flow.ID }), Set(resources.List(application).Select(r => r.ID)));
            // Finds the owning application from the resource's name alone.
            Assert.Equal(application.ID, applications.GetApplicaionByResource(view.Name).ID);
            var classProbe = new ClassResource { Name = invoice.Name, Namespace = "Sales", Assembly = "Sales.dll" };
            var viewProbe = new ViewResource { Name = view.Name, Namespace = "Sales", InstanceIdentifier = "main" };
            var flowProbe = new WorkflowResource { Name = flow.Name, Namespace = "Sales", Version = "2" };
            // Each TryRead finds a resource by its typed identity, without an ID or ApplicationID,
            // and writes the stored ID back into the probe. For workflows it also writes back
            // ApplicationID.
            Assert.True(resources.TypedReader.TryReadClass(classProbe) && resources.TypedReader.TryReadView(viewProbe) && resources.TypedReader.TryReadWorkflow(flowProbe));
            Assert.Equal(new[] { invoice.ID, view.ID, flow.ID }, new[] { classProbe.ID, viewProbe.ID, flowProbe.ID });
            Assert.Equal(application.ID, flowProbe.ApplicationID);
            // The version is part of a workflow's identity, so version "3" finds nothing where "2"
            // matched.
            Assert.False(resources.TypedReader.TryReadWorkflow(new WorkflowResource { Name = flow.Name, Namespace = "Sales", Version = "3" }));

            var operations = resources.Operations;
            Operation approve = NewOperation(invoice, "Approve"), reject = NewOperation(invoice, "Reject");
            Assert.Equal(Set(new[] { approve.ID, reject.ID }), Set(operations.List(invoice).Select(o => o.ID)));
            var tasks = applications.Scopes.Tasks;
            var task = NewTask(sales, approve, reject);
            Assert.Equal(Set(new[] { approve.ID, reject.ID }), Set(tasks.ListOperations(task).Select(o => o.ID)));
            tasks.Manage(ManagerAction.Release, task, reject);
            Assert.Equal(new[] { approve.ID }, tasks.ListOperations(task).Select(o => o.ID));
            // Deleting an operation also removes it from every task that held it, so the task ends
            // up empty.
            operations.Delete(approve);
            Assert.Empty(tasks.ListOperations(task));
            Assert.Equal(new[] { reject.ID }, operations.List(invoice).Select(o => o.ID));

            var rules = R.RuleDirectory;
            rules.Create(new Rule { Name = Unique("rule"), Content = "true", Version = "1" });
            // Picks the rule just created, taken as the last one listed.
            var rule = rules.List().Last();
            rule.Content = "false";
            rules.Update(rule, "Content");
            Assert.Equal("false", rules.List().Single(r => r.ID == rule.ID).Content);
            rules.Delete(rule);
            Assert.DoesNotContain(rule.ID, rules.List().Select(r => r.ID));

            resources.Delete(flow);
            applications.Scopes.Delete(sales);
            // Only the ID of the remaining default scope matters here; Owner and Delegator are
            // random users.
            var byId = new ScopeBehalf { ID = applications.Scopes.List(application).Single().ID, Owner = new User { ID = Guid.NewGuid() }, Delegator = new User { ID = Guid.NewGuid() } };
            // The default scope is refused with this exact message, thrown as a plain
            // System.Exception.
            Assert.Equal("Default scope can not be deleted", Assert.Throws<Exception>(() => applications.Scopes.Delete(byId)).Message);
            // ReLoadList is used so the check sees the server's state after the delete.
            Assert.DoesNotContain(flow.ID, resources.ReLoadList().Select(r => r.ID));
            Assert.Single(applications.Scopes.List(application));
            applications.Delete(application);
            Assert.DoesNotContain(application.ID, applications.List().Select(a => a.ID));
        }

        /// <summary>
        /// A task without operations is created with an empty operation list.
        /// </summary>
        [Fact]
        public void Task_WithoutOperations_IsCreated()
        {
            // Unlike NewTask, SetOperations is never called, yet Create succeeds.
            var task = new Task { Name = Unique("task"), Title = "Approving", Scope = R.Applications.Scopes.List(NewApplication()).Single() };
            R.Applications.Scopes.Tasks.Create(task);
            Assert.Empty(R.Applications.Scopes.Tasks.ListOperations(task));
        }

        [Fact]
        public void Permissions_ByTheirParts_AndThroughTheHierarchy()
        {
            var application = NewApplication();
            var scope = R.Applications.Scopes.List(application).Single();
            var user = NewUser();
            var role = NewRole(application);
            // The role reaches the user only through a group.
            Roles.Manage(ManagerAction.Assign, role, NewGroup(user));
            var office = NewOffice(true, user);
            var invoice = NewClass(application);
            Operation approve = NewOperation(invoice, "Approve"), reject = NewOperation(invoice, "Reject");
            var permissions = R.Permissions;
            permissions.CreatePermission(new Permission { Actor = user, Member = approve, Scope = scope, Access = true, OfficeId = office.OfficeID });
            // Denies the role a task that holds reject, so reject is reached through the task.
            permissions.CreatePermission(new Permission { Actor = role, Member = NewTask(scope, reject), Scope = scope, Access = false, OfficeId = office.OfficeID });

            var own = permissions.List(user).Single();
            Assert.Equal(approve.ID, own.Member.ID);
            Assert.Equal(invoice.ID, own.Resource.ID);
            Assert.Equal(application.ID, own.Application.ID);
            Assert.Equal(own.PermissionID, permissions.List(user, application).Single().PermissionID);
            var ofRole = permissions.List(role).Single();
            // Listing by the operation finds the permission granted on the task that contains it.
            Assert.Equal(ofRole.PermissionID, permissions.List(reject).Single().PermissionID);
            // Both permissions share the office and the default scope, so each of those lists has
            // two entries.
            Assert.Equal(2, permissions.List(office).Length);
            Assert.Equal(2, permissions.List(scope).Length);
            Assert.Contains(own.PermissionID, permissions.List().Select(p => p.PermissionID));

            var results = permissions.GetHierarchyPermissionOfActor(user);
            // Ordered by name, Approve (own grant, true) comes before Reject (the role's denial
            // through the group, false).
            Assert.Equal(new bool?[] { true, false }, results.OrderBy(r => r.OperationName).Select(r => r.Access));
            var denied = results.Single(r => r.OperationName == "Reject");
            // The denied result names the role as actor and carries the operation's signature, the
            // class resource and the default scope.
            Assert.Equal(new object[] { role.ID, "Reject()", invoice.Name, ResourceType.Class, Scope.DefaultApplicationScope, application.ID, office.OfficeID },
                new object[] { denied.Actor, denied.OperationSignature, denied.ResourceName, denied.ResourceType, denied.ScopeName, denied.AppliacationId, denied.OfficeId });

            own.Access = false;
            // ChangePermissionAccess stores the new Access value of an existing permission.
            permissions.ChangePermissionAccess(own);
            Assert.False(permissions.List(user).Single().Access);
            LoginCredentialManager.CreateEnterpriseFrameworkLogin(user.QualifiedName, "pw", true);
            try
            {
                // With the user logged in, a lookup by resource name and signature returns the
                // Approve entry.
                Assert.Equal("Approve", permissions.GetResourcePermissionResult(office.OfficeID, application.ID, scope.QualifiedName, new[] { invoice.Name }, new[] { "Approve()" }).Single().OperationName);
                // Access was just set to false, so the resource check for this user reports no
                // access.
                Assert.False(permissions.GetResourcePermission(office.OfficeID, user, application.ID, invoice.Name));
            }
            finally
            {
                LoginCredentialManager.Logout();
            }
            permissions.DeletePermission(own);
            Assert.Empty(permissions.List(user));
            // Only the permission inherited through role and group remains.
            Assert.Single(permissions.GetHierarchyPermissionOfActor(user));
        }

        /// <summary>
        /// The caller's permission gets the ID the service gave it.
        /// </summary>
        [Fact]
        public void CreatePermission_GivesTheCallersPermissionItsId()
        {
            var application = NewApplication();
            var user = NewUser();
            // No OfficeId is set, unlike the permissions in the tests above.
            var permission = new Permission { Actor = user, Member = NewOperation(NewClass(application), "Approve"), Scope = R.Applications.Scopes.List(application).Single(), Access = true };
            R.Permissions.CreatePermission(permission);
            // The ID the server stored is written back into the caller's permission object.
            Assert.Equal(R.Permissions.List(user).Single().PermissionID, permission.PermissionID);
        }

        /// <summary>
        /// The Read of the scope, role, task, rule, operation and office managers fills the object
        /// the caller passed.
        /// </summary>
        [Fact]
        public void Read_FillsTheCallersObject()
        {
            var application = NewApplication();
            var scope = new Scope { ApplicationID = application.ID, QualifiedName = Scope.DefaultApplicationScope };
            // Looked up by application and default name, the scope gets its ID, and its Title
            // equals that name.
            R.Applications.Scopes.Read(scope);
            Assert.NotEqual(0, scope.ID);
            Assert.Equal(Scope.DefaultApplicationScope, scope.Title);

            var role = new Role { ID = NewRole(application).ID };
            Roles.Read(role);
            Assert.Equal(application.ID, role.ApplicationID);

            var approve = NewOperation(NewClass(application), "Approve");
            var operation = new Operation { ID = approve.ID };
            R.Applications.Resources.Operations.Read(operation);
            Assert.Equal("Approve()", operation.Signature);

            var task = new Task { ID = NewTask(scope, approve).ID };
            // The operation list must be set, even empty, before Read fills it with the linked
            // operation.
            task.SetOperations(new Operation[0]);
            R.Applications.Scopes.Tasks.Read(task);
            Assert.Equal("Approving", task.Title);
            Assert.Equal(approve.ID, task.GetOperations().Single().ID);

            var name = Unique("rule");
            R.RuleDirectory.Create(new Rule { Name = name, Content = "true", Version = "1" });
            // A rule is found by name and version and gets its Content and Guid ID filled in.
            var rule = new Rule { Name = name, Version = "1" };
            R.RuleDirectory.Read(rule);
            Assert.Equal("true", rule.Content);
            Assert.NotEqual(Guid.Empty, rule.ID);

            var office = new Office { OfficeID = NewOffice(true).OfficeID };
            // Read by OfficeID alone fills Name and IsMain.
            R.Office.Read(office);
            Assert.NotNull(office.Name);
            Assert.True(office.IsMain);
        }
    }
}
