/*
 * Static checks that tell client code whether an application, or a resource in it, may be shown.
 * The static constructor loads the list of registered applications once from the repository, and
 * later checks search that snapshot, so applications registered afterwards are not seen.
 * CanShowApplication keeps one UseCasePermission per application name in the Applications
 * hashtable and checks the application name itself as the resource. CanShow builds a new
 * UseCasePermission on every call. Unknown applications get UseCasePermission's missing attitude,
 * which is Pessimistic, so the answer is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.PermissionControl
{
    /// <summary>
    /// This class is added for the support of client layer authorisation
    /// </summary>
    public class UseCaseSecurityHelper
    {
        public static EnterpriseFramework.Security.Common.Data.Application[] securityApplications { get; private set; }

        /// <summary>
        /// Keyed by application name, with UseCasePermission values added by CanShowApplication.
        /// </summary>
        public static Hashtable Applications;
        public static Hashtable resourceApplication;
        /// <summary>
        /// Runs once, before the first use of any static member, and reads every application from
        /// the repository.
        /// </summary>
        static UseCaseSecurityHelper()
        {
            Applications = new Hashtable();
            resourceApplication = new Hashtable();
            securityApplications = EnterpriseFramework.Security.Management.Repository.Instance.Applications.List();
        }

        #region Validate Application
        /// <summary>
        /// This method validate whether the application exist in the system
        /// </summary>
        /// <param name="currentLogin"></param>
        /// <param name="appName"></param>
        /// <returns></returns>
        public static bool? CanShowApplication(ILoginCredential currentLogin, string appName)
        {
            // Building a permission object reads the application from the repository, so it is
            // built once per name and reused from the hashtable afterwards. The name must match
            // exactly one registered application; zero or several matches return false without any
            // permission check.
            UseCasePermission tmp = null;
            
            if (!Applications.ContainsKey(appName))
            {
                var securityApplications  = UseCaseSecurityHelper.securityApplications.Where(itm => itm.Name == appName).Count();
                
                if(securityApplications==1)
                {
                    // The identifier uses the name as both name and namespace with a fixed
                    // version, not the values of the matched registered record.
                    tmp = new UseCasePermission(new ApplicationIdentifier(appName, appName, "1.0.0.0"));
                    Applications.Add(appName, tmp);
                }
                else
                    return UseCasePermission.MissingAttitudeMode == MissingAttitudeMode.Optimistic;
            }
            else
                tmp = Applications[appName] as UseCasePermission;

            // The application name doubles as the resource name, so this asks for a cached
            // permission on a resource named like the application.
            return tmp.CheckDemand(currentLogin, appName);
        }

        /// <summary>
        /// This method validate whether the application exist in the system
        /// </summary>
        /// <param name="currentLogin"></param>
        /// <param name="appName"></param>
        /// <returns></returns>
        public static bool? CanShowApplication(long officeId, ILoginCredential currentLogin, string appName)
        {
            // Same as the overload above, except that the cached permission lookup is also
            // filtered by officeId.
            UseCasePermission tmp = null;

            if (!Applications.ContainsKey(appName))
            {
                var securityApplications = UseCaseSecurityHelper.securityApplications.Where(itm => itm.Name == appName).Count();

                if (securityApplications == 1)
                {
                    tmp = new UseCasePermission(new ApplicationIdentifier(appName, appName, "1.0.0.0"));
                    Applications.Add(appName, tmp);
                }
                else
                    return UseCasePermission.MissingAttitudeMode == MissingAttitudeMode.Optimistic;
            }
            else
                tmp = Applications[appName] as UseCasePermission;

            return tmp.CheckDemand(officeId, currentLogin, appName);
        }
        #endregion

        #region Validate Permission
        /// <summary>
        ///  This method validate whether the actor is having permssion on the specific resource or not.
        /// </summary>
        /// <param name="currentLogin"></param>
        /// <param name="resourceName"></param>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        public static bool? CanShow(long officeId, ILoginCredential currentLogin, string resourceName, string applicationName)
        {
            // Takes the first registered application with exactly this name; none, or one with a
            // blank name, gives false. The identifier comes from the stored name, namespace and
            // version, and each call builds a new UseCasePermission, which reads the repository
            // again.
            var app = UseCaseSecurityHelper.securityApplications.Where(itm => itm.Name == applicationName).FirstOrDefault();
            if (!(app != null && !string.IsNullOrWhiteSpace(app.Name)))
                return UseCasePermission.MissingAttitudeMode == MissingAttitudeMode.Optimistic;
            
            return new UseCasePermission(new ApplicationIdentifier(app.Name, app.Namespace, app.Version))
                    .CheckDemand(officeId, currentLogin, resourceName);
        }

        /// <summary>
        ///  This method validate whether the actor is having permssion on the specific resource or not.
        /// </summary>
        /// <param name="currentLogin"></param>
        /// <param name="resourceName"></param>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        public static bool? CanShow(ILoginCredential currentLogin, string resourceName, string applicationName)
        {
            // Same as the office overload above, without the office filter on the cached lookup.
            var app = UseCaseSecurityHelper.securityApplications.Where(itm => itm.Name == applicationName).FirstOrDefault();
            if (!(app != null && !string.IsNullOrWhiteSpace(app.Name)))
                return UseCasePermission.MissingAttitudeMode == MissingAttitudeMode.Optimistic;

            return new UseCasePermission(new ApplicationIdentifier(app.Name,app.Namespace, app.Version))
                    .CheckDemand(currentLogin, resourceName);
        }
        #endregion

        public static IApplicationIdentifier GetSecurityApplication(string applicationName)
        {
            if (applicationName == null)
                throw new ArgumentNullException("applicationName");

            // Compares names without regard to case by upper-casing both sides, unlike the exact
            // comparisons above. A missing or blank match throws a plain Exception.
            var app = UseCaseSecurityHelper.securityApplications.Where(itm => itm.Name.ToUpper() == applicationName.ToUpper()).FirstOrDefault();
            if (app == null || string.IsNullOrWhiteSpace(app.Name ))
            {
                throw new Exception(string.Format("Error! Application '{0}' not Found",applicationName)); 
            }
            return new ApplicationIdentifier(app.Name, app.Namespace, app.Version);
        }
	}
}
