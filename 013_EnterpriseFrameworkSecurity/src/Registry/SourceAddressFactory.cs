/*
 * Builds the address objects that identify securable items: methods, classes, entity classes,
 * views and workflows. One private Address class implements every address interface except the
 * entity one, and each factory method fills only the properties its kind needs. EntityAddress adds
 * the operations allowed on an entity and the list of its scalar properties. DataFactory then
 * turns these addresses into registry records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using EnterpriseFramework.Security.View;

namespace EnterpriseFramework.Security.Registry
{
    public static class SourceAddressFactory
    {
        /// <summary>
        /// StackTrace(1) skips this method's own frame, so frame 0 is the caller and the address
        /// names the method that called this one.
        /// </summary>
        public static IMethodAddress CreateCurrentMethodAddress()
        {
            return CreateMethodAddress(new StackTrace(1).GetFrame(0).GetMethod());
        }

        public static IMethodAddress CreateMethodAddress(MethodBase mi)
        {
            Address ad = new Address
            {
                Method = mi
            };
            return ad;
        }

        /// <summary>
        /// Each ViewDefinitionProviderAttribute on the type names a static method that returns a
        /// view definition; that method is called with a null argument and its result is wrapped in
        /// an address. A type without the attribute, a missing method or a wrong signature throws.
        /// </summary>
        public static IViewAddress[] CreateViewAddress(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            object[] atts = type.GetCustomAttributes(typeof(ViewDefinitionProviderAttribute), true);

            if (atts.Length == 0)
                throw new Exception(string.Format("Type '{0}' must have ViewDefinitionProviderAttribute", type));

            List<IViewAddress> views = new List<IViewAddress>();
            foreach (ViewDefinitionProviderAttribute att in atts)
            {
                // An attribute without its own Type looks for the method on the decorated type
                // itself; this writes the type back into the attribute instance.
                if (att.Type == null)
                    att.Type = type;
                // GetMethod by name alone finds only public methods and throws
                // AmbiguousMatchException when the name is overloaded.
                MethodInfo mi = att.Type.GetMethod(att.MethodName);
                if (mi == null)
                    throw new Exception("Could not find the following method: " + GetMethodSignature(type, att));

                // The single parameter must be exactly the decorated type, not a base or derived
                // type.
                if (mi.GetParameters().Length != 1 || mi.GetParameters()[0].ParameterType != type)
                    throw new Exception(string.Format("Method {0} paramter error. The method must have the following signature: {1}", att.MethodName, GetMethodSignature(type, att)));

                if (mi.ReturnType != typeof(IViewDefinition))
                    throw new Exception(string.Format("Method {0} return value error. The method must have the following signature: {1}", att.MethodName, GetMethodSignature(type, att)));

                // Invoking with a null target works only for a static method, and the argument
                // passed is null, so the provider cannot rely on an instance.
                IViewDefinition definition = (IViewDefinition)mi.Invoke(null, new object[] { null });
                views.Add(new Address
                {
                    Definition = definition
                });
            }

            return views.ToArray();
        }

        static private string GetMethodSignature(Type type, ViewDefinitionProviderAttribute attr)
        {
            // Text for the errors above: for method GetView on type Foo.Bar it reads "static
            // public", then IViewDefinition's full name, then "GetView(Foo.Bar)".
            return string.Format("static public {0} {1}({2})", typeof(IViewDefinition).FullName, attr.MethodName, type.FullName);
        }

        public static IWorkflowAddress CreateWorkflowAddress(String @namespace, String name, String version)
        {
            Address reg = new Address
            {
                Namespace = @namespace,
                Name = name,
                Version = version
            };
            return reg;
        }

        public static IClassAddress CreateClassAddress(Type type)
        {
            Address ad = new Address()
            {
                Type = type,
            };
            return ad;
        }

        /// <summary>
        /// Defaults to all four entity operations and both field operations.
        /// </summary>
        public static IEntityClassAddress CreateEntityAddress(Type type)
        {
            return CreateEntityAddress(type,
                EntityManipulationOperation.Create | EntityManipulationOperation.Read | EntityManipulationOperation.Delete | EntityManipulationOperation.Update,
                EntityFieldOperation.Change | EntityFieldOperation.Access);
        }

        /// <summary>
        /// Adds every public property carrying EdmScalarPropertyAttribute, all with the same field
        /// operation; properties without that attribute are skipped.
        /// </summary>
        public static IEntityClassAddress CreateEntityAddress(Type type , EntityManipulationOperation entityOperation , EntityFieldOperation entityFieldOperation)
        {
            EntityAddress address = new EntityAddress()
            {
                Type = type
            };

            address.Operation = entityOperation;

            var properties = type.GetProperties();
            var lisProperties = new List<EntityClassProperty>();

            foreach( var property in properties)
            {
                var attrs = property.GetCustomAttributes(typeof(System.Data.Objects.DataClasses.EdmScalarPropertyAttribute) , true);
                if (attrs.Length != 0)
                {
                    address.Properties.Add(new EntityClassProperty(property.Name, entityFieldOperation));
                }
            }
            return address;
        }

        /// <summary>
        /// Lists the type's own methods marked with RegisterAttribute, as collected by
        /// TypeDiscovery.
        /// </summary>
        public static IMethodAddress[] CreateMethodAddress(Type type)
        {
            return new TypeDiscovery().ListOperations(type);
        }

        /// <summary>
        /// One class serves several address kinds, and properties a kind does not use stay null.
        /// </summary>
        private class Address : IViewAddress, IMethodAddress, IWorkflowAddress, IClassAddress
        {
            public MethodBase Method { get; internal set; }
            public string Name { get; internal set; }
            public string Namespace { get; internal set; }
            public string InstanceIdentifier { get; internal set; }
            public string Version { get; internal set; }
            public IViewDefinition Definition { get; internal set; }
            public Type Type
            {
                get;
                internal set;
            }
            public override string ToString()            
            {
                if (this is IViewAddress)
                    return InstanceIdentifier;
                if (this is IMethodAddress)
                    return Method.ToString();
                return string.Format("{0}/{1}/{2}", Namespace, Version, Name);
            }
        }

        /// <summary>
        /// The Properties list is created with the object and filled by CreateEntityAddress; its
        /// getter returns the live list, so callers can add to it.
        /// </summary>
        private class EntityAddress : IEntityClassAddress , IClassAddress
        {
            public IList<EntityClassProperty> Properties
            {
                get 
                {
                    return _listProperty;
                }
            }

            private List<EntityClassProperty> _listProperty = new List<EntityClassProperty>();

            public EntityManipulationOperation Operation
            {
                get;
                set;
            }

            public Type Type
            {
                get;
                internal set;
            }
        }
    }
}
