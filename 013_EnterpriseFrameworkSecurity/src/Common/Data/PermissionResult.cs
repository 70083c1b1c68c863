/*
 * Flattened permission answer that holds the names and enum values of the resource, operation,
 * rule and scope instead of object references. The actor is kept only as its Guid.
 */
using System;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class PermissionResult 
    {
        public PermissionResult()
        {
        }

        public Guid Actor { get; set; }
        public string ResourceName { get; set; }
        public string ResourceNamespace { get; set; }
        public string ResourceAssembly { get; set; }
        public string OperationName { get; set; }
        public string OperationSignature { get; set; }
        public OperationType OperationType { get; set; }
        public Nullable<bool> Access { get; set; }
        public string Rule { get; set; }
        public RuleType RuleType { get; set; }
        public string ScopeName { get; set; }
        public int AppliacationId { get; set; }
        public long OfficeId{get;set;}
        public ResourceType ResourceType { get; set; }
        public Operator Operator { get; set; }

        public override string ToString()
        {
            // A null Access prints as "(null)", for example "Actor=<guid>; Operation=Save;
            // Access=(null)"; a set value prints True or False.
            string text = string.Format("Actor={0}; Operation={1}; Access={2}", Actor, OperationName, Access.HasValue ? Access.Value.ToString() :"(null)");
            return text;
        }
    }
}
