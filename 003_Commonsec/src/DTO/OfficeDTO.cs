/*
 * Carries an office over the wire with an ID filled in lazily on first read. It also holds an
 * optional reference to another office and active and main flags.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using EnterpriseFramework.Entity.Projection;
using Common.sec.SecurityRepository;
using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Entity.ChangeTracker;

namespace Common.sec.DTO
{
    [DataContract]
    [ProjectionMap(typeof(Office))]
    public class OfficeDTO
    {
        /// <summary>
        /// Null means no ID has been set or taken yet.
        /// </summary>
        private long? _officeId;
        [DataMember]
        [ProjectionMap("OfficeID")]
        [PropertyChangeTrack()]
        [EntityKey(Container = "SecurityRepositoryContainer.Office", KeyName = "OfficeID", ReferenceEntityType = typeof(Office))]
        public long OfficeID
        {
            // The first read with no stored value takes Identity.Instance.Key and keeps it, so
            // later reads, serialization included, return that same number.
            get { if (!_officeId.HasValue) _officeId = Identity.Instance.Key; return _officeId.Value; }
            set { _officeId = value; }
        }

        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack()]
        public string Name { get; set; }

        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack()]
        public long? OfficeRef { get; set; }

        [DataMember]
        [ProjectionMap]
        [PropertyChangeTrack()]
        public bool IsActive { get; set; }

        /// <summary>
        /// IsMain is serialized and change-tracked but has no projection attribute, unlike the
        /// other members.
        /// </summary>
        [DataMember]
        [PropertyChangeTrack()]
        public bool IsMain { get; set; }
    }
}
