/*
 * Answers whether a named resource of an application is allowed, using the in-memory permission
 * cache. Each check takes the first cached entry that matches the resource name and, when the
 * application record was found, the application ID; the office overload also matches the office.
 * With no match, the check returns DefaultAccess.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EnterpriseFramework.Security.Registry;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.PermissionControl
{
	public class UseCasePermission : PermissionBase
	{
		public UseCasePermission(IApplicationIdentifier appId) : base(appId) 
		{
            // Replaces the base default scope name with the application name.
            Policy = new PermissionPolicy(OverridenMode.Strict, MissingAttitudeMode);
		    ScopeQualifiedName = appId.Name;
	    }

        public static MissingAttitudeMode MissingAttitudeMode
        {
            get { return MissingAttitudeMode.Pessimistic; }
        }

        /// <summary>
        /// Follows the instance policy; with the Pessimistic policy set in the constructor it is
        /// false, so resources with no cached entry are denied.
        /// </summary>
        public bool DefaultAccess
		{
			get { return Policy.MissingAttitude == MissingAttitudeMode.Optimistic; }
		}

        /// <summary>
        /// With no office filter, whichever cached entry comes first for the resource decides,
        /// whatever its office. Access.Value throws when that entry has no Access value.
        /// </summary>
        public bool CheckDemand(ILoginCredential credential, string resourceName)
        {
            var resultFromCache = true;
            
            if (resultFromCache)
            {
                var list = Management.PermissionCache.Instance.GetContainer();
                var dt = list.Where(p => p.ResourceName == resourceName && (Application != null ? p.AppliacationId == Application.ID : true)).FirstOrDefault();
                if (dt == null)
                    return DefaultAccess;

                return dt.Access.Value;                    
            }
            else
            {
                return Management.Repository.Instance.Permissions.GetResourcePermission(credential.User, Application.ID, resourceName);
            }

        }

        /// <summary>
        /// Same lookup narrowed to one office; an entry with no Access value counts as denied,
        /// because GetValueOrDefault gives false.
        /// </summary>
        public bool CheckDemand(long officeId, ILoginCredential credential, string resourceName)
        {
            var resultFromCache = true;

            if (resultFromCache)
            {
                var list = Management.PermissionCache.Instance.GetContainer();
                var dt = list.Where(p => p.OfficeId == officeId &&
                                             p.ResourceName == resourceName && (Application != null ? p.AppliacationId == Application.ID : true)).FirstOrDefault();
                if (dt == null)
                    return DefaultAccess;

                return dt.Access.GetValueOrDefault();
            }
            else
            {
                return Management.Repository.Instance.Permissions.GetResourcePermission(officeId, credential.User, Application.ID, resourceName);
            }

        }
	}
}
