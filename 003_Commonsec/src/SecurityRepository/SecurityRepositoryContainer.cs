/*
 * Entity Framework ObjectContext for the security model, exposing one lazily created ObjectSet per
 * entity set and one AddTo method per set. Callers such as SecurityLogHelper construct it, add
 * entities through the AddTo methods, then call SaveChanges to write them. Each set name string
 * must match the model's entity set names, both in CreateObjectSet and in AddObject. Like any
 * ObjectContext it tracks entities per instance and is not thread-safe, so each instance should be
 * used by one thread and disposed after use.
 */
namespace Common.sec.SecurityRepository {
using System;
using System.Data.Objects;
using System.Data.EntityClient;
using System.Xml.Serialization;

public class SecurityRepositoryContainer : ObjectContext
{

    /// <summary>
    /// Reads the connection string named SecurityRepositoryContainer from the application
    /// configuration; the second argument sets the default container name used to resolve entity
    /// set names.
    /// </summary>
    public SecurityRepositoryContainer() : base("name=SecurityRepositoryContainer", "SecurityRepositoryContainer"){
    }

    /// <summary>
    /// Takes an explicit entity connection string instead of the configured one, with the same
    /// default container name.
    /// </summary>
    public SecurityRepositoryContainer(String connectionString) : base(connectionString, "SecurityRepositoryContainer"){
    }

    /// <summary>
    /// Uses an existing EntityConnection; the container name stays fixed, so set names resolve the
    /// same way.
    /// </summary>
    public SecurityRepositoryContainer(EntityConnection connection) : base(connection, "SecurityRepositoryContainer"){
    }

    /// <summary>
    /// Forwards to the base implementation unchanged, giving a single override point for save
    /// behaviour.
    /// </summary>
    public override int SaveChanges(SaveOptions options) {
        return base.SaveChanges(options);
    }

    /// <summary>
    /// Cached set for the Actors entity set, null until the property below first runs.
    /// </summary>
    private ObjectSet<Actor> _Actors;
    public ObjectSet<Actor> Actors {
        get {
            // The set is created on first access and reused for the lifetime of this context, so
            // repeated reads return the same ObjectSet instance.
            if ((_Actors == null)) {
                _Actors = base.CreateObjectSet<Actor>("Actors");
            }
            return _Actors;
        }
    }

    private ObjectSet<Condition> _Conditions;
    public ObjectSet<Condition> Conditions {
        get {
            if ((_Conditions == null)) {
                // The name passed here must equal the model's entity set name; a mismatch throws
                // when the set is created.
                _Conditions = base.CreateObjectSet<Condition>("Conditions");
            }
            return _Conditions;
        }
    }

    private ObjectSet<Member> _Members;
    public ObjectSet<Member> Members {
        get {
            if ((_Members == null)) {
                _Members = base.CreateObjectSet<Member>("Members");
            }
            return _Members;
        }
    }

    private ObjectSet<Permission> _Permissions;
    public ObjectSet<Permission> Permissions {
        get {
            if ((_Permissions == null)) {
                _Permissions = base.CreateObjectSet<Permission>("Permissions");
            }
            return _Permissions;
        }
    }

    private ObjectSet<Resource> _Resources;
    public ObjectSet<Resource> Resources {
        get {
            if ((_Resources == null)) {
                _Resources = base.CreateObjectSet<Resource>("Resources");
            }
            return _Resources;
        }
    }

    private ObjectSet<Scope> _Scopes;
    public ObjectSet<Scope> Scopes {
        get {
            if ((_Scopes == null)) {
                _Scopes = base.CreateObjectSet<Scope>("Scopes");
            }
            return _Scopes;
        }
    }

    private ObjectSet<Application> _Applications;
    public ObjectSet<Application> Applications {
        get {
            if ((_Applications == null)) {
                _Applications = base.CreateObjectSet<Application>("Applications");
            }
            return _Applications;
        }
    }

    private ObjectSet<Assignment> _Assignments;
    public ObjectSet<Assignment> Assignments {
        get {
            if ((_Assignments == null)) {
                _Assignments = base.CreateObjectSet<Assignment>("Assignments");
            }
            return _Assignments;
        }
    }

    /// <summary>
    /// Unlike the plural names above, this set and its property are named Office in the singular,
    /// matching the string used by AddToOffice.
    /// </summary>
    private ObjectSet<Office> _Office;
    public ObjectSet<Office> Office {
        get {
            if ((_Office == null)) {
                _Office = base.CreateObjectSet<Office>("Office");
            }
            return _Office;
        }
    }

    private ObjectSet<UserOffice> _UserOffice;
    public ObjectSet<UserOffice> UserOffice {
        get {
            if ((_UserOffice == null)) {
                _UserOffice = base.CreateObjectSet<UserOffice>("UserOffice");
            }
            return _UserOffice;
        }
    }

    /// <summary>
    /// From here on, the property name, backing field suffix and set string are identical for each
    /// set.
    /// </summary>
    private ObjectSet<sec_ViewDefinition> _sec_ViewDefinition;
    public ObjectSet<sec_ViewDefinition> sec_ViewDefinition {
        get {
            if ((_sec_ViewDefinition == null)) {
                _sec_ViewDefinition = base.CreateObjectSet<sec_ViewDefinition>("sec_ViewDefinition");
            }
            return _sec_ViewDefinition;
        }
    }

    private ObjectSet<sec_ViewItem> _sec_ViewItem;
    public ObjectSet<sec_ViewItem> sec_ViewItem {
        get {
            if ((_sec_ViewItem == null)) {
                _sec_ViewItem = base.CreateObjectSet<sec_ViewItem>("sec_ViewItem");
            }
            return _sec_ViewItem;
        }
    }

    private ObjectSet<sec_PasswordHistory> _sec_PasswordHistory;
    public ObjectSet<sec_PasswordHistory> sec_PasswordHistory {
        get {
            if ((_sec_PasswordHistory == null)) {
                _sec_PasswordHistory = base.CreateObjectSet<sec_PasswordHistory>("sec_PasswordHistory");
            }
            return _sec_PasswordHistory;
        }
    }

    private ObjectSet<sec_LoginHistory> _sec_LoginHistory;
    public ObjectSet<sec_LoginHistory> sec_LoginHistory {
        get {
            if ((_sec_LoginHistory == null)) {
                _sec_LoginHistory = base.CreateObjectSet<sec_LoginHistory>("sec_LoginHistory");
            }
            return _sec_LoginHistory;
        }
    }

    private ObjectSet<sec_UserLoginReport> _sec_UserLoginReport;
    public ObjectSet<sec_UserLoginReport> sec_UserLoginReport {
        get {
            if ((_sec_UserLoginReport == null)) {
                _sec_UserLoginReport = base.CreateObjectSet<sec_UserLoginReport>("sec_UserLoginReport");
            }
            return _sec_UserLoginReport;
        }
    }

    /// <summary>
    /// Holds the permission-log rows that SecurityLogHelper writes, though it adds them through
    /// AddTosec_PermissionLog and not through this property.
    /// </summary>
    private ObjectSet<sec_PermissionLog> _sec_PermissionLog;
    public ObjectSet<sec_PermissionLog> sec_PermissionLog {
        get {
            if ((_sec_PermissionLog == null)) {
                _sec_PermissionLog = base.CreateObjectSet<sec_PermissionLog>("sec_PermissionLog");
            }
            return _sec_PermissionLog;
        }
    }

    /// <summary>
    /// Holds the user-log rows that SecurityLogHelper writes through AddTosec_UserLog.
    /// </summary>
    private ObjectSet<sec_UserLog> _sec_UserLog;
    public ObjectSet<sec_UserLog> sec_UserLog {
        get {
            if ((_sec_UserLog == null)) {
                _sec_UserLog = base.CreateObjectSet<sec_UserLog>("sec_UserLog");
            }
            return _sec_UserLog;
        }
    }

    private ObjectSet<gnr_Office> _gnr_Office;
    public ObjectSet<gnr_Office> gnr_Office {
        get {
            if ((_gnr_Office == null)) {
                _gnr_Office = base.CreateObjectSet<gnr_Office>("gnr_Office");
            }
            return _gnr_Office;
        }
    }

    /// <summary>
    /// AddObject attaches the entity in the Added state under the named set; it is inserted only
    /// when SaveChanges runs on this same context.
    /// </summary>
    public void AddToActors(Actor actor) {
        base.AddObject("Actors", actor);
    }

    public void AddToConditions(Condition condition) {
        base.AddObject("Conditions", condition);
    }

    public void AddToMembers(Member member) {
        base.AddObject("Members", member);
    }

    public void AddToPermissions(Permission permission) {
        base.AddObject("Permissions", permission);
    }

    public void AddToResources(Resource resource) {
        base.AddObject("Resources", resource);
    }

    public void AddToScopes(Scope scope) {
        base.AddObject("Scopes", scope);
    }

    public void AddToApplications(Application application) {
        base.AddObject("Applications", application);
    }

    public void AddToAssignments(Assignment assignment) {
        base.AddObject("Assignments", assignment);
    }

    /// <summary>
    /// Uses the same singular set name as the Office property above.
    /// </summary>
    public void AddToOffice(Office office) {
        base.AddObject("Office", office);
    }

    public void AddToUserOffice(UserOffice userOffice) {
        base.AddObject("UserOffice", userOffice);
    }

    public void AddTosec_ViewDefinition(sec_ViewDefinition sec_ViewDefinition) {
        base.AddObject("sec_ViewDefinition", sec_ViewDefinition);
    }

    public void AddTosec_ViewItem(sec_ViewItem sec_ViewItem) {
        base.AddObject("sec_ViewItem", sec_ViewItem);
    }

    public void AddTosec_PasswordHistory(sec_PasswordHistory sec_PasswordHistory) {
        base.AddObject("sec_PasswordHistory", sec_PasswordHistory);
    }

    public void AddTosec_LoginHistory(sec_LoginHistory sec_LoginHistory) {
        base.AddObject("sec_LoginHistory", sec_LoginHistory);
    }

    public void AddTosec_UserLoginReport(sec_UserLoginReport sec_UserLoginReport) {
        base.AddObject("sec_UserLoginReport", sec_UserLoginReport);
    }

    /// <summary>
    /// SecurityLogHelper calls this for each permission-log entry and then saves the whole context.
    /// </summary>
    public void AddTosec_PermissionLog(sec_PermissionLog sec_PermissionLog) {
        base.AddObject("sec_PermissionLog", sec_PermissionLog);
    }

    /// <summary>
    /// Follows the same pattern for user-log entries; nothing is written until the caller invokes
    /// SaveChanges.
    /// </summary>
    public void AddTosec_UserLog(sec_UserLog sec_UserLog) {
        base.AddObject("sec_UserLog", sec_UserLog);
    }

    /// <summary>
    /// Last of the AddTo methods; as with the others, the set name string matches the gnr_Office
    /// property.
    /// </summary>
    public void AddTognr_Office(gnr_Office gnr_Office) {
        base.AddObject("gnr_Office", gnr_Office);
    }
}

}
