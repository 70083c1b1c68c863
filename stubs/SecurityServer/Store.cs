// Stand-in for the security services' database (not in this code): an in-memory store of actors,
// memberships, role links, offices, applications and their parts, permissions, view definitions
// and login records, with the login policies read from the program's config.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using Common.sec.DTO;

namespace SecurityServer
{
    class LoginRecord
    {
        public int Failures;
        public DateTime LastFailure;
        public bool LoggedIn;
    }

    class Store
    {
        public static readonly Store Instance = new Store();
        public readonly object Sync = new object();

        public readonly List<ActorDTO> Actors = new List<ActorDTO>();
        /// <summary>Group membership: (group, user).</summary>
        public readonly List<Tuple<Guid, Guid>> GroupUsers = new List<Tuple<Guid, Guid>>();
        /// <summary>Role links: (parent role, child actor), a child being a user, group or role.</summary>
        public readonly List<Tuple<Guid, Guid>> RoleLinks = new List<Tuple<Guid, Guid>>();
        public readonly List<OfficeDTO> Offices = new List<OfficeDTO>();
        /// <summary>Office users: (office, user).</summary>
        public readonly List<Tuple<long, Guid>> OfficeUsers = new List<Tuple<long, Guid>>();
        public readonly List<ApplicationDTO> Applications = new List<ApplicationDTO>();
        public readonly List<ScopeDTO> Scopes = new List<ScopeDTO>();
        public readonly List<ResourceDTO> Resources = new List<ResourceDTO>();
        /// <summary>Operations and tasks share the members' identifiers.</summary>
        public readonly List<ResourceMemberDTO> ResourceMembers = new List<ResourceMemberDTO>();
        public readonly List<RuleDTO> Rules = new List<RuleDTO>();
        public readonly List<PermissionDTO> Permissions = new List<PermissionDTO>();
        public readonly List<ViewDefinitionDTO> ViewDefinitions = new List<ViewDefinitionDTO>();
        public readonly Dictionary<string, LoginRecord> Logins = new Dictionary<string, LoginRecord>(StringComparer.OrdinalIgnoreCase);

        int _lastId;
        public int NextId() { return ++_lastId; }

        public int MaxFailedLogins = Setting("MaxFailedLogins", 3);
        public double LockMinutes = Setting("LockMinutes", 15);
        public bool MultiSessionLogin = Setting("MultiSessionLogin", 1) != 0;

        static int Setting(string key, int byDefault)
        {
            var value = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrEmpty(value)) return byDefault;
            bool flag;
            return bool.TryParse(value, out flag) ? (flag ? 1 : 0) : int.Parse(value);
        }

        public LoginRecord Login(string userName)
        {
            LoginRecord record;
            if (!Logins.TryGetValue(userName ?? "", out record))
                Logins[userName ?? ""] = record = new LoginRecord();
            return record;
        }

        public IEnumerable<T> ActorsOf<T>() where T : ActorDTO { return Actors.OfType<T>(); }

        /// <summary>The stored actor with the DTO's ID, or else with its qualified name, of the DTO's kind.</summary>
        public ActorDTO Find(ActorDTO actor)
        {
            if (actor == null) return null;
            var kind = actor.GetType();
            return Actors.FirstOrDefault(a => actor.ID != Guid.Empty ? a.ID == actor.ID
                : (kind == typeof(ActorDTO) || kind.IsInstanceOfType(a)) && string.Equals(a.QualifiedName, actor.QualifiedName, StringComparison.OrdinalIgnoreCase));
        }

        public Guid IdOf(ActorDTO actor)
        {
            var found = Find(actor);
            return found == null ? Guid.Empty : found.ID;
        }

        public IEnumerable<Guid> GroupsOf(Guid user) { return GroupUsers.Where(m => m.Item2 == user).Select(m => m.Item1); }

        public IEnumerable<Guid> ParentRoles(Guid actor) { return RoleLinks.Where(l => l.Item2 == actor).Select(l => l.Item1); }

        public IEnumerable<Guid> ChildActors(Guid role) { return RoleLinks.Where(l => l.Item1 == role).Select(l => l.Item2); }

        /// <summary>Every role above the actor, however far up.</summary>
        public List<Guid> Hierarchy(Guid actor)
        {
            var result = new List<Guid>();
            var pending = new Queue<Guid>(ParentRoles(actor));
            while (pending.Count > 0)
            {
                var role = pending.Dequeue();
                if (result.Contains(role)) continue;
                result.Add(role);
                foreach (var parent in ParentRoles(role)) pending.Enqueue(parent);
            }
            return result;
        }

        /// <summary>The user, its groups and every role above either.</summary>
        public HashSet<Guid> ActorsInHierarchy(Guid user)
        {
            var result = new HashSet<Guid> { user };
            foreach (var group in GroupsOf(user).ToList()) result.Add(group);
            foreach (var actor in result.ToList()) result.UnionWith(Hierarchy(actor));
            return result;
        }

        public ScopeDTO FindScope(ScopeDTO scope)
        {
            if (scope == null) return null;
            return Scopes.FirstOrDefault(s => scope.ID != 0 ? s.ID == scope.ID
                : s.QualifiedName == scope.QualifiedName && s.ApplicationID == scope.ApplicationID);
        }

        public ApplicationDTO FindApplication(ApplicationDTO application)
        {
            if (application == null) return null;
            return Applications.FirstOrDefault(a => application.ID != 0 ? a.ID == application.ID
                : a.Name == application.Name && (application.Namespace == null || a.Namespace == application.Namespace)
                  && (application.Version == null || a.Version == application.Version));
        }

        public ResourceMemberDTO FindMember(ResourceMemberDTO member)
        {
            return member == null ? null : ResourceMembers.FirstOrDefault(m => m.ID == member.ID);
        }

        public List<OperationDTO> OperationsOf(ResourceMemberDTO member)
        {
            var task = member as TaskDTO;
            if (task == null) return new List<OperationDTO> { (OperationDTO)member };
            return task.Operations ?? new List<OperationDTO>();
        }

        /// <summary>
        /// Flattens the permissions held by the given actors: one result for each operation of the
        /// permission's member (an operation, or the operations of a task).
        /// </summary>
        public List<PermissionResultDTO> Results(ICollection<Guid> actors)
        {
            var results = new List<PermissionResultDTO>();
            foreach (var permission in Permissions.Where(p => p.Actor != null && actors.Contains(p.Actor.ID)))
            {
                var member = FindMember(permission.Member) ?? permission.Member;
                foreach (var operation in OperationsOf(member))
                {
                    var resource = Resources.FirstOrDefault(r => r.ID == operation.ResourceID) ?? permission.Resource;
                    results.Add(new PermissionResultDTO
                    {
                        Actor = permission.Actor.ID,
                        ResourceName = resource == null ? null : resource.Name,
                        ResourceNamespace = resource == null ? null : resource.Namespace,
                        ResourceAssembly = resource is ClassResourceDTO ? ((ClassResourceDTO)resource).Assembly : null,
                        ResourceType = resource is ClassResourceDTO ? 1 : resource is ViewResourceDTO ? 2 : resource is WorkflowResourceDTO ? 3 : resource is UsecaseResourceDTO ? 4 : 0,
                        OperationName = operation.Name,
                        OperationSignature = operation.Signature,
                        OperationType = operation.Type,
                        Access = permission.Access,
                        Rule = permission.Rule == null ? null : permission.Rule.Content,
                        RuleType = permission.Rule == null ? 0 : permission.Rule.Type,
                        Operator = permission.Rule == null ? 0 : permission.Rule.Operator,
                        ScopeName = permission.Scope == null ? null : permission.Scope.QualifiedName,
                        AppliacationId = permission.Application != null ? permission.Application.ID : permission.Scope != null ? permission.Scope.ApplicationID : 0,
                        OfficeId = permission.OfficeId ?? 0
                    });
                }
            }
            return results;
        }

        /// <summary>
        /// Writes the named properties of source onto target (the Update operations' properties
        /// argument); no names writes none.
        /// </summary>
        public static void Copy(object source, object target, IEnumerable<string> properties)
        {
            foreach (var name in properties ?? new string[0])
            {
                var property = source.GetType().GetProperty(name);
                if (property == null || !property.CanWrite || !property.DeclaringType.IsInstanceOfType(target))
                    throw new ArgumentException("No property " + name + " to update on " + target.GetType().Name);
                property.SetValue(target, property.GetValue(source, null), null);
            }
        }

        static readonly Regex Term = new Regex(@"^\s*(?:it\.)?(\w+)\s*(=|<>|!=)\s*'?(.*?)'?\s*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Filters by the conditions the clients send: empty or "1=1" keeps all, otherwise terms
        /// such as "it.IsActive = True" joined by "and", compared by the property's text.
        /// </summary>
        public static IEnumerable<T> Filter<T>(IEnumerable<T> items, string condition)
        {
            var terms = Regex.Split(condition ?? "", @"\s+and\s+", RegexOptions.IgnoreCase)
                .Select(t => t.Trim()).Where(t => t.Length > 0 && t.Replace(" ", "") != "1=1").ToList();
            foreach (var term in terms)
            {
                var match = Term.Match(term);
                if (!match.Success) throw new NotSupportedException("Condition not understood: " + term);
                var name = match.Groups[1].Value;
                var equal = match.Groups[2].Value == "=";
                var text = match.Groups[3].Value;
                items = items.Where(item =>
                {
                    var property = item.GetType().GetProperty(name);
                    if (property == null) throw new NotSupportedException("No property " + name + " on " + item.GetType().Name);
                    var value = property.GetValue(item, null);
                    return string.Equals(value == null ? "null" : value.ToString(), text, StringComparison.OrdinalIgnoreCase) == equal;
                }).ToList();
            }
            return items;
        }
    }
}
