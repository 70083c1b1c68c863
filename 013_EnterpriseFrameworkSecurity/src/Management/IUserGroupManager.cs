/*
 * Manages users and groups: reads, creates, deletes and updates actors, assigns or releases group
 * membership from either side, and lists users, groups, a group's users or a user's groups.
 */
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.Management
{
    public interface IUserGroupManager
    {
        Actor Read(Actor actorId);
        void Create(Actor actor);
        void Delete(params Actor[] actors);
        void Update(Actor actor, params string[] properties);

        void Manage(ManagerAction action, User user, params Group[] groups);
        void Manage(ManagerAction action, Group group, params User[] users);

        /// <summary>
        /// Calling GetUserList() with no argument binds to this overload, because the bool overload
        /// has no default value.
        /// </summary>
        User[] GetUserList(string condition = "");
        User[] GetUserList(bool IsActive);
        Group[] GetGroupList();
        User[] List(Group group);
        Group[] List(User user);
    }
}
