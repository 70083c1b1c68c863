/*
 * Marks a DTO property whose value becomes the target's EntityKey. ReferenceEntityType chooses
 * which target type it applies to.
 */
namespace EnterpriseFramework.Entity.Projection
{
    using System;

    [AttributeUsage(AttributeTargets.Property, AllowMultiple=true)]
    public class EntityKeyAttribute : Attribute
    {
        public string Container { get; set; }

        public string KeyName { get; set; }

        public Type ReferenceEntityType { get; set; }
    }
}
