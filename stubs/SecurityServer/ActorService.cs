// Stand-in for the server's implementation of Common.sec.IActorService (not in this code): users
// and groups, group membership both ways, login records and the login policies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using Common.sec.Exceptions;
using EnterpriseFramework.Security.Common.Data;
using WcfUtils;

namespace SecurityServer
{
    class ActorService : StandInService, IActorService
    {
        public Guid Create(ActorDTO actorDTO, ServiceContext context) => Do(() =>
        {
            if (S.Actors.Any(a => actorDTO.ID != Guid.Empty && a.ID == actorDTO.ID
                || a.GetType() == actorDTO.GetType() && string.Equals(a.QualifiedName, actorDTO.QualifiedName, StringComparison.OrdinalIgnoreCase)))
                throw new FaultException<Common.FaultMessage>(new Common.FaultMessage("The actor " + actorDTO.QualifiedName + " already exists"));
            if (actorDTO.ID == Guid.Empty) actorDTO.ID = Guid.NewGuid();
            S.Actors.Add(actorDTO);
            return actorDTO.ID;
        });

        public void Delete(ActorContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var id in container.ActorDTOLst.Select(S.IdOf).Where(id => id != Guid.Empty).ToList())
            {
                S.Actors.RemoveAll(a => a.ID == id);
                S.GroupUsers.RemoveAll(m => m.Item1 == id || m.Item2 == id);
                S.RoleLinks.RemoveAll(l => l.Item1 == id || l.Item2 == id);
                S.OfficeUsers.RemoveAll(o => o.Item2 == id);
                S.Permissions.RemoveAll(p => p.Actor != null && p.Actor.ID == id);
            }
        });

        public ActorDTO Read(ActorDTO actorDTO, ServiceContext context) => Do(() =>
        {
            var found = S.Find(actorDTO);
            if (found == null)
                throw new FaultException<ActorNotFoundException>(new ActorNotFoundException { Actor = actorDTO.QualifiedName ?? actorDTO.ID.ToString() }, "Actor not found");
            return found;
        });

        public void Update(ActorDTO actorDTO, string[] properties, ServiceContext context) => Do(() =>
        {
            var found = S.Find(actorDTO);
            if (found == null) throw new FaultException<Common.FaultMessage>(new Common.FaultMessage("No actor " + actorDTO));
            Store.Copy(actorDTO, found, properties);
        });

        public UserContainer GetUserList(string condition, ServiceContext context) =>
            Do(() => new UserContainer { UserDTOLst = Store.Filter(S.ActorsOf<UserDTO>(), condition).ToList() });

        public GroupContainer GetGroupList(string condition, ServiceContext context) =>
            Do(() => new GroupContainer { GroupDTOLst = Store.Filter(S.ActorsOf<GroupDTO>(), condition).ToList() });

        public UserContainer ListUsersInGroup(GroupDTO groupDTO, ServiceContext context) => Do(() =>
        {
            var group = S.IdOf(groupDTO);
            var users = S.GroupUsers.Where(m => m.Item1 == group).Select(m => m.Item2).ToList();
            return new UserContainer { UserDTOLst = S.ActorsOf<UserDTO>().Where(u => users.Contains(u.ID)).ToList() };
        });

        public GroupContainer ListGroupsByUser(UserDTO user, ServiceContext context) => Do(() =>
        {
            var groups = S.GroupsOf(S.IdOf(user)).ToList();
            return new GroupContainer { GroupDTOLst = S.ActorsOf<GroupDTO>().Where(g => groups.Contains(g.ID)).ToList() };
        });

        public void ManageGroupWithUsers(bool IsAssign, GroupDTO groupDTO, ActorContainer userContainer, ServiceContext context) =>
            Do(() => Manage(IsAssign, S.IdOf(groupDTO), userContainer.ActorDTOLst.Select(S.IdOf), (group, user) => Tuple.Create(group, user)));

        public void ManageUserWithGroups(bool IsAssign, UserDTO userDTO, ActorContainer groupContainer, ServiceContext context) =>
            Do(() => Manage(IsAssign, S.IdOf(userDTO), groupContainer.ActorDTOLst.Select(S.IdOf), (user, group) => Tuple.Create(group, user)));

        static void Manage(bool assign, Guid one, IEnumerable<Guid> others, Func<Guid, Guid, Tuple<Guid, Guid>> link)
        {
            if (one == Guid.Empty) throw new FaultException("Actor not found");
            foreach (var other in others)
            {
                if (other == Guid.Empty) throw new FaultException("Actor not found");
                var pair = link(one, other);
                S.GroupUsers.Remove(pair);
                if (assign) S.GroupUsers.Add(pair);
            }
        }

        public bool IsPasswordItratedBefore(Guid userId, string password, ServiceContext context) { throw new NotSupportedException(); }

        public bool AddPasswordHistory(string password, Guid userId, ServiceContext context) { throw new NotSupportedException(); }

        public bool SuccessLogin(string userName, string IPAddr, ServiceContext context) => Do(() =>
        {
            var record = S.Login(userName);
            record.Failures = 0;
            record.LoggedIn = true;
            return true;
        });

        public bool UnsuccessLogin(string userName, string IPAddr, ServiceContext context) => Do(() =>
        {
            var record = S.Login(userName);
            record.Failures++;
            record.LastFailure = DateTime.Now;
            return true;
        });

        public UserLoginReportDTO GetLoginReport(string userName, ServiceContext context) { throw new NotSupportedException(); }

        /// <summary>
        /// The minutes the user must still wait: after MaxFailedLogins failures in a row, what
        /// remains of LockMinutes since the last one; otherwise 0.
        /// </summary>
        public double CanLogin(string userName, ServiceContext context) => Do(() =>
        {
            var record = S.Login(userName);
            if (record.Failures < S.MaxFailedLogins) return 0;
            var wait = S.LockMinutes - (DateTime.Now - record.LastFailure).TotalMinutes;
            return wait > 0 ? wait : 0;
        });

        /// <summary>
        /// The MultiSessionLogin policy allows a login unless the config forbids a second session
        /// and the user is logged in already.
        /// </summary>
        public List<PolicyDTO> GetPolicyList(User user, string ipAddre, ServiceContext context) => Do(() =>
        {
            var allow = S.MultiSessionLogin || !S.Login(user.QualifiedName).LoggedIn;
            return new List<PolicyDTO>
            {
                new PolicyDTO("MultiSessionLogin")
                {
                    Result = allow ? "allow" : "deny",
                    Message = allow ? null : "The user " + user.QualifiedName + " is already logged in."
                }
            };
        });

        public List<Common.sec.SecurityRepository.sec_UserLoginReport> GetAllUsersReports(ServiceContext context) { throw new NotSupportedException(); }

        public List<LoginHistory> GetUserSecurityLoginHistory(string userName, ServiceContext context) { throw new NotSupportedException(); }

        public bool LogoutReport(string username, string addr, ServiceContext context) => Do(() =>
        {
            S.Login(username).LoggedIn = false;
            return true;
        });

        public bool UnlockUser(string userName, ServiceContext context) { throw new NotSupportedException(); }

        public void Ping(ServiceContext context) { throw new NotSupportedException(); }
    }
}
