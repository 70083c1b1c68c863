/*
 * Attributes read by the registry's reflection code. TypeDiscovery collects methods carrying
 * RegisterAttribute, and AliasReader takes display names and descriptions from
 * DescriptorAttribute. The entity attributes record which operations apply to an entity class or
 * to one of its properties.
 */
using System;
using System.Linq;

namespace EnterpriseFramework.Security.Registry
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class DescriptorAttribute: Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property , AllowMultiple = false)]
    public class RegisterAttribute : Attribute
    {
    }

    /// <summary>
    /// Inherited, so subclasses of a marked entity class report the same operation. Operation can
    /// hold several values combined with |, as CreateEntityAddress does.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=true)]
    public class EntityRegisterAttribute : RegisterAttribute
    {
        public EntityRegisterAttribute(EntityManipulationOperation operation)
        {
            Operation = operation;
        }

        public EntityManipulationOperation Operation
        {
            get;
            private set;
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited=true)]
    public class EntityFieldRegisterAttribute : RegisterAttribute
    {
        public EntityFieldRegisterAttribute(EntityFieldOperation fieldOperation)
        {
            Operation = fieldOperation;
        }

        public EntityFieldOperation Operation
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Built by SourceAddressFactory.CreateEntityAddress for each scalar property of an entity
    /// type, pairing the property name with its allowed field operations.
    /// </summary>
    public class EntityClassProperty
    {
        public EntityClassProperty(string name, EntityFieldOperation operation)
        {
            Name = name;
            Operation = operation;
        }

        public string Name { get; set; }
        public EntityFieldOperation Operation { get; set; }
    }
}
