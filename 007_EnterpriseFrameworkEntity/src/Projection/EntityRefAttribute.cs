/*
 * Marks a DTO property whose value becomes the EntityKey of the target's reference property named
 * ReferenceEntityType.Name plus "Reference".
 */
namespace EnterpriseFramework.Entity.Projection
{
    using System;

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class EntityRefAttribute : Attribute
    {
        public string Container { get; set; }

        public string KeyName { get; set; }

        public Type ReferenceEntityType { get; set; }
    }
}
