/*
 * Turns the addresses built by SourceAddressFactory into registry records: operations for methods,
 * and resources for classes, views and workflows. Names and descriptions come from a
 * DescriptorAttribute when one is present and fall back to reflection names otherwise. For entity
 * types marked with EdmEntityTypeAttribute, class resources take the EDM name and namespace
 * instead of the CLR ones.
 */
using System;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Registry;
using System.Reflection;

namespace EnterpriseFramework.Security.Registry
{
    internal static class AliasReader
    {
        /// <summary>
        /// Returns the first DescriptorAttribute on the member or type, inherited ones included;
        /// when there is none it returns an empty one whose Name and Description are null, so
        /// callers never receive null.
        /// </summary>
        public static DescriptorAttribute Read(ICustomAttributeProvider provider)
        {
            object[] att = provider.GetCustomAttributes(typeof(DescriptorAttribute), true);
            if (att.Length == 0)
                return new DescriptorAttribute();
            return att[0] as DescriptorAttribute;
        }
    }

    public static class DataFactory
    {
        /// <summary>
        /// The name falls back to the method name when no descriptor name is set, so a method Save
        /// without a descriptor becomes an operation named "Save". Signature is the reflection text
        /// of the method, such as "Void Save(Int32)", and Type is always 1 for operations made
        /// here.
        /// </summary>
        public static Operation CreateOperation(int resourceId, IMethodAddress address)
        {
            MethodBase mi = address.Method;
            DescriptorAttribute alias = AliasReader.Read(mi);
            Operation asm = new Operation()
            {
                ResourceID = resourceId,
                Type = 1,
                Signature = mi.ToString(),
                Name = alias.Name == null ? mi.Name.ToString() : alias.Name,
                Description = alias.Description
            };
            return asm;
        }

        /// <summary>
        /// Same as the overload below, except the caller chooses the resource name, so getName is
        /// not used.
        /// </summary>
        public static Resource CreateClassResource(int applicationId, IClassAddress address, string resourceName)
        {
            Type type = address.Type;
            DescriptorAttribute alias = AliasReader.Read(address.Type);
            ClassResource asm = new ClassResource()
            {
                Description = alias != null && !string.IsNullOrEmpty(alias.Description) ? alias.Description : null,
                ApplicationID = applicationId,
                Assembly = type.Module.Name,
                Name = resourceName,
                Namespace = getNamespace(type)
            };
            return asm;
        }

        public static Resource CreateClassResource(int applicationId, IClassAddress address)
        {
            Type type = address.Type;
            DescriptorAttribute alias = AliasReader.Read(address.Type);
            ClassResource asm = new ClassResource()
            {
                Description = alias != null && !string.IsNullOrEmpty(alias.Description) ? alias.Description : null,
                ApplicationID = applicationId,
                Assembly = type.Module.Name,
                Name = getName(type),
                Namespace = getNamespace(type)
            };
            return asm;
        }

        /// <summary>
        /// Uses the EDM entity name when the type has EdmEntityTypeAttribute, otherwise the CLR
        /// type name.
        /// </summary>
        private static string getName(Type type)
        {
            var att = type.GetCustomAttributes(typeof(System.Data.Objects.DataClasses.EdmEntityTypeAttribute), true);
            if (att.Length == 0)
                return type.Name;
            return (att[0] as System.Data.Objects.DataClasses.EdmEntityTypeAttribute).Name;
        }

        /// <summary>
        /// Same fallback for the namespace: EDM NamespaceName or, without the attribute, the CLR
        /// namespace.
        /// </summary>
        private static string getNamespace(Type type)
        {
            var att = type.GetCustomAttributes(typeof(System.Data.Objects.DataClasses.EdmEntityTypeAttribute), true);
            if (att.Length == 0)
                return type.Namespace;
            return (att[0] as System.Data.Objects.DataClasses.EdmEntityTypeAttribute).NamespaceName;
        }

        /// <summary>
        /// The address must carry a Definition, as those from CreateViewAddress do; identity fields
        /// are copied from it.
        /// </summary>
        public static Resource CreateViewResource(int applicationId, IViewAddress view)
        {
            ViewResource asm = new ViewResource()
            {
                ApplicationID = applicationId,
                InstanceIdentifier = view.Definition.InstanceIdentifier,
                Name = view.Definition.Name,
                Namespace = view.Definition.Namespace
            };
            return asm;
        }

        /// <summary>
        /// Copies namespace, name and version straight from the workflow address.
        /// </summary>
        public static WorkflowResource CreateWorkflowResource(int applicationId, IWorkflowAddress address)
        {
            WorkflowResource wf = new WorkflowResource()
            {
                ApplicationID = applicationId,
                Version = address.Version,
                Name = address.Name,
                Namespace = address.Namespace
            };
            return wf;
        }
    }
}
