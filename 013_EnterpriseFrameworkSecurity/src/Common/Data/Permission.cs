/*
 * Plain record that ties one access value, possibly null, to an application, actor, resource,
 * member, rule, scope and optional office. It has no behaviour beyond exposing these through
 * IPermissionRecord and IPermissionAccess.
 */
using System;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class Permission : IPermissionRecord, IPermissionAccess
    {
        public int PermissionID { get; set; }
        public Nullable<long> OfficeId { get; set; }
        public Scope Scope { get; set; }
        public Nullable<bool> Access { get; set; }
        public Application Application { get; set; }
        public Actor Actor { get; set; }
        public Resource Resource { get; set; }
        public ResourceMember Member { get; set; }
        public Rule Rule { get; set; }
    }
}
