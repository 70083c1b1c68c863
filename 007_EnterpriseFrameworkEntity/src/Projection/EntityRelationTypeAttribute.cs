/*
 * Attribute that carries a key name, a referenced type and a RelationType value.
 */
namespace EnterpriseFramework.Entity.Projection
{
    using System;

    public class EntityRelationTypeAttribute : Attribute
    {
        public string KeyName { get; set; }

        public Type ReferenceType { get; set; }

        public RelationType RelationType { get; set; }
    }
}
