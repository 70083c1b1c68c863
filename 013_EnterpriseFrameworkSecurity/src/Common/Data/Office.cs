/*
 * Office record with a mapped, change-tracked ID, name and optional OfficeRef, plus IsActive and
 * IsMain flags that carry no mapping attributes. Every new instance takes its OfficeID from
 * Identity.Instance.Key, which the public setter can later replace.
 */
using System;
using EnterpriseFramework.Entity.ChangeTracker;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Entity.Projection;
using EnterpriseFramework.Security.Management.Validator;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class Office : IValidatableObject
    {
        public Office()
        {
            OfficeID = Identity.Instance.Key;
        }

        [ProjectionMap("OfficeID")]
        [PropertyChangeTrack]
        public long OfficeID { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public string Name { get; set; }

        [ProjectionMap]
        [PropertyChangeTrack]
        public Nullable<long> OfficeRef { get; set; }

        public void Accept(IApplicationRepositoryValidator validator)
        {
            validator.Validate(this);

        }

        public bool IsActive { get; set; }

        public bool IsMain { get; set; }
    }
}
