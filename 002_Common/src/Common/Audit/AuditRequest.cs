/*
 * Data contracts for audit records: an AuditRequest names the table, row key, action, time and
 * creator, and holds one AuditField per recorded column value.
 */
using System.Collections.Generic;
using System.Data.Objects;
using System.Runtime.Serialization;

namespace Common.Audit
{
    public enum AuditAction
    {
        I,
        U,
        D,
        SP
    }
    [DataContract]
    public class AuditRequest
    {
        /// <summary>
        /// Has no DataMember attribute, so the entity object is not serialized with the contract.
        /// </summary>
        public object Entity { get; set; }

        [DataMember]
        public AuditAction Action { get; set; }

        [DataMember]
        public string TableName { get; set; }

        [DataMember]
        public long Key { get; set; }

        [DataMember]
        public System.DateTime Date { get; set; }

        [DataMember]
        public long CreatorId { get; set; }

        [DataMember]
        public List<AuditField> AuditFields
        {
            get { return _auditFields; }
            set { _auditFields = value; }
        }
        /// <summary>
        /// Starts as an empty list so callers can Add fields to a new request at once.
        /// </summary>
        private List<AuditField> _auditFields = new List<AuditField>();
        
        
        [DataMember]
        public string StoredProcedureParams { get; set; }
    }

    [DataContract]
    public class AuditField
    {
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string StringOldValue { get; set; }
        [DataMember]
        public string StringNewValue { get; set; }
        [DataMember]
        public byte[] ImageOldValue{ get; set; }
        [DataMember]
        public byte[] ImageNewValue { get; set; }
        
    }
}
