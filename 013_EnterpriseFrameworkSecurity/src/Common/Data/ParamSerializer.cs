/*
 * Turns security objects into readable multi-line text for logging. Serialize(object) tests the
 * runtime type and hands the argument to the matching typed overload. Each overload writes a
 * header line with the runtime type name, then one or more lines of labelled field values, using
 * its own StringBuilder, so the class keeps no state between calls. Strings pass through
 * unchanged, and null or unrecognised arguments give an empty string. The typed overloads read the
 * argument and its nested members without checks, so callers must pass fully populated objects.
 */
using System;
using System.Text;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Common;
using EnterpriseFramework.Security;

namespace EnterpriseFramework.Security.Common.Data
{
    /// <summary>
    /// this class creates out put of input parameters
    /// </summary>
    public class ParamSerializer
    {
        public ParamSerializer() { }
        /// <summary>
        /// it serialize what ever type it is 
        ///<remarks>
        /// the input parameter must not be null or empty string
        /// Scope,IPermissionRecord,Office, Resource, Actor, Operation,ILoginCredential, PermissionResult, string ,Application
        /// this method will call the appropriate serialization
        /// </remarks>
        /// </summary>
        /// <param name="perm"></param>
        /// <returns></returns>
        public string Serialize(Object perm)
        {
            // The tests run in this order and the first match wins. An object that implements
            // IPermissionRecord and also derives from one of the later types is therefore written
            // as a permission record. A null argument matches no test and falls through to
            // string.Empty.
            if (perm is IPermissionRecord)
            {
                // The cast gives the argument the static type IPermissionRecord, so the compiler
                // binds the typed overload; passing perm uncast would bind back to this method and
                // recurse without end. Prefixing default(string), which is null, leaves the text
                // as it is and would turn a null result into an empty string.
                return default(string) + (Serialize(perm as IPermissionRecord));
            }
            else if (perm is Scope)
            {

                return default(string) + (Serialize(perm as Scope));

            }
            else if (perm is Office)
            {

                return default(string) + (Serialize(perm as Office));
            }
            else if (perm is Actor)
            {
                return default(string) + (Serialize(perm as Actor));
            }
            else if (perm is Operation)
            {
                return default(string) + (Serialize(perm as Operation));
            }
            else if (perm is Resource)
            {
                return default(string) + (Serialize(perm as Resource));
            }

            else if (perm is PermissionResult)
            {
                return default(string) + (Serialize(perm as PermissionResult));
            }

            else if (perm is ILoginCredential)
            {
                // ILoginCredential is tested after the concrete types. An instance of one of them
                // that also implements the interface takes the earlier branch and never reaches
                // this one.
                return default(string) + (Serialize(perm as ILoginCredential));
            }
            else if (perm is Application)
            {
                return default(string) + (Serialize(perm as Application));
            }
            else if (perm is string)
                return perm as string;
            else return string.Empty;
        }
        /// <summary>
        /// it serialize a permission record,composed of Actor,Operation,Rule, and Resource
        /// </summary>
        /// <param name="perm"></param>
        /// <returns></returns>
        public string Serialize(IPermissionRecord perm)
        {
            // Delegates to the private permissionSerialize; this public overload is the one the
            // dispatcher binds to.
            return permissionSerialize(perm);
        }
        /// <summary>
        /// it serializeas a login credential
        /// </summary>
        /// <param name="lc"></param>
        /// <returns></returns>
        public string Serialize(ILoginCredential lc)
        {
            // lc.User must be non-null, because its Name and Description are read directly.
            // CurrentOffice is written through its ToString, and IsAuthenticated prints as True or
            // False.
            StringBuilder b = new StringBuilder();
            b.AppendFormat("Parameter Type Type:{0}", lc.GetType().ToString());
            b.AppendLine();
            b.AppendFormat("Athentication Type :{0};"
                    + "  Current Office:{1}; Is Authenticated:{2};Credential Name:{3};User Name:{4}; User Description{5}",
                    lc.AuthenticationType, lc.CurrentOffice,lc.IsAuthenticated,lc.Name,lc.User.Name,lc.User.Description);
            b.AppendLine();
            return b.ToString();
        }
        /// <summary>
        /// it serialize a application
        /// </summary>
        /// <param name="app"></param>
        /// <returns></returns>
        public string Serialize(Application app)
        {
            StringBuilder b = new StringBuilder();
            b.AppendFormat("Parameter Type Type:{0}", app.GetType().ToString());
            b.AppendLine();
            // The placeholders are numbered out of argument order: {2} takes Name, {1} Namespace,
            // {3} Version and {4} Description. Each label therefore meets its own value even
            // though the argument list follows a different order from the text.
            b.AppendFormat("Application Id :{0};"
                     + "  Application Name:{2}; Application Namespace:{1};Application Description: {4};Application Version:{3}",
                    app.ID, app.Namespace, app.Name,app.Version,app.Description);
            b.AppendLine();
            return b.ToString();
        }
        /// <summary>
        /// it serialize a scope
        /// </summary>
        /// <param name="scop"></param>
        /// <returns></returns>
        public string Serialize(Scope scop)
        {
            StringBuilder b = new StringBuilder();
            b.AppendFormat("Parameter Type Type:{0}", scop.GetType().ToString());
            b.AppendLine();
            // {1} is ApplicationID and {0} is Title, so the application id is printed ahead of the
            // title.
            b.AppendFormat("Application Id:{1};" + "  Scope Title:{0}; Description: {2}",
                    scop.Title, scop.ApplicationID,scop.Description);
            b.AppendLine();
            return b.ToString();
        }
        /// <summary>
        /// it serialize a office
        /// </summary>
        /// <param name="office"></param>
        /// <returns></returns>
        public string Serialize(Office office)
        {
            StringBuilder b = new StringBuilder();
            b.AppendFormat("Parameter Type Type:{0}", office.GetType().ToString());
            b.AppendLine();
            // Only the id and the name of the office are written.
            b.AppendFormat("Office Id:{0};" + "  Office name:{1}",
                    office.OfficeID, office.Name);
            b.AppendLine();
            return b.ToString();
        }
        /// <summary>
        /// it serialize a resource
        /// </summary>
        /// <param name="resource"></param>
        /// <returns></returns>
        public string Serialize(Resource resource)
        {
            StringBuilder b = new StringBuilder();
            b.AppendFormat("Parameter Type Type:{0}", resource.GetType().ToString());
            b.AppendLine();
            b.AppendFormat("resource App Id:{0};" + "  resource Id:{1}; Name: {2};Namespace:{3}; Description:{4}",
                    resource.ApplicationID, resource.ID, resource.Name, resource.Namespace,resource.Description);
            b.AppendLine();
            return b.ToString();
        }
        /// <summary>
        /// it serialize a actor
        /// </summary>
        /// <param name="actor"></param>
        /// <returns></returns>
        public string Serialize(Actor actor)
        {
            StringBuilder b = new StringBuilder();
            b.AppendFormat("Parameter Type Type:{0}", actor.GetType().ToString());
            b.AppendLine();
            b.AppendFormat("Actor Id:{0};" + "  Actor Name:{1}; Actor Type: {2};"
                     +"   Actor Description: {3}",
                    actor.ID, actor.Name,actor.Type,actor.Description);
            b.AppendLine();
            return b.ToString();
        }
        /// <summary>
        /// it serialize a operation
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public string Serialize(Operation op)
        {
            StringBuilder b = new StringBuilder();
            b.AppendFormat("Parameter Type Type:{0}", op.GetType().ToString());
            b.AppendLine();
            b.AppendFormat("Resource Id:{0};" + "  Operation Name:{1}; Description: {2}",
                    op.ResourceID, op.Name, op.Description);
            b.AppendLine();
            return b.ToString();
        }
        /// <summary>
        /// it serialize a permission Result
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        public string Serialize(PermissionResult rec)
        {
            // The output spans three lines: the type header, then access and operation details,
            // then resource, rule and scope details.
            StringBuilder b = new StringBuilder();
            b.AppendFormat("Parameter Type Type:{0}", rec.GetType().ToString());
            b.AppendLine();
            // A result whose access is still left to a rule has no Access value: "(null)" is written.
            b.AppendFormat("Has Acess:{0};" +
                           "   User OfficeId: {1}; ApplicationId{2};"
                    + "  Operation Name: {3},Operation Signature:{4}; Operation Type:{5}",
                    rec.Access.HasValue ? rec.Access.Value.ToString() : "(null)",rec.OfficeId,rec.AppliacationId.ToString(),rec.OperationName,rec.OperationSignature,rec.OperationType.ToString());
            b.AppendLine();
            // rec.Rule is written through its ToString, so its text depends on that type and not
            // on this method.
            b.AppendFormat("Resource Assembly:{0};Resource Name:{1};Resource NameSpace:{2};Resource Type:{3};Rule:{4}; Rule Type:{5}; Scope Name: {6}",
                           rec.ResourceAssembly,rec.ResourceName, rec.ResourceNamespace,rec.ResourceType.ToString(), rec.Rule, rec.RuleType.ToString(), rec.ScopeName);
            b.AppendLine();
            return b.ToString();
        }
        /// <summary>
        /// it serialize a permissionRecord
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>    
        private string permissionSerialize(IPermissionRecord rec)
        {
            // Writes only the scope title and the actor's name and type. The member, rule, access
            // and office id of the record do not appear. rec.Scope and rec.Actor must both be
            // non-null, or reading Title or Name throws.
            StringBuilder b = new StringBuilder();
            b.AppendFormat("Parameter Type:{0}", rec.GetType().ToString());
            b.AppendLine();
            b.AppendFormat("Scop information scope name:{0}", rec.Scope.Title);
            b.AppendLine();
            b.AppendFormat("Actor information  Actor name: {0};"
                    + "  , Actor Type:{1} ",
                    rec.Actor.Name, rec.Actor.Type.ToString());
                    
            b.AppendLine();

            return b.ToString();
        }

    }
}
