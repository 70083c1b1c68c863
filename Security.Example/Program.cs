using System;
using System.Linq;
using EnterpriseFramework.Security;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Management;

namespace Security.Example
{
    /// <summary>
    /// Against the security services (the stand-in of stubs/SecurityServer, see App.config):
    /// creates a user with an office, logs in with its password, puts it in a group, and logs out.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var repository = Repository.Instance;
            var directory = repository.UserGroupDirectory;

            // What a login needs: a user with a password (kept as its cypher) and an office.
            if (!directory.GetUserList("it.QualifiedName = 'alice'").Any())
            {
                var alice = new User { QualifiedName = "alice", Name = "Alice", IsActive = true };
                alice.Password = alice.PasswordToCypher("secret");
                directory.Create(alice);
                var office = new Office { Name = "Head office", IsActive = true, IsMain = true };
                repository.Office.Create(office);
                repository.Office.Manage(ManagerAction.Assign, office, alice);
            }

            var login = LoginCredentialManager.CreateEnterpriseFrameworkLogin("alice", "secret", true);
            Console.WriteLine("Logged in as {0}, office {1}", login.User.Name, login.CurrentOffice.Name);

            // A little administration: the user joins a group.
            var clerks = directory.GetGroupList().FirstOrDefault(g => g.QualifiedName == "clerks");
            if (clerks == null)
            {
                clerks = new Group { QualifiedName = "clerks", Name = "Clerks" };
                directory.Create(clerks);
            }
            directory.Manage(ManagerAction.Assign, clerks, login.User);
            Console.WriteLine("{0} is in: {1}", login.User.Name, string.Join(", ", directory.List(login.User).Select(g => g.Name)));

            LoginCredentialManager.Logout();
            Console.WriteLine("Logged out: {0}", LoginCredential.CurrentLogin == null);
        }
    }
}
