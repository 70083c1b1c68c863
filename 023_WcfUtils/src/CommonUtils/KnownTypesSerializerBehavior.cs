using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Xml;

namespace WcfUtils.CommonUtils
{
    /// <summary>
    /// An operation's serializer behavior that gives every serializer it makes the known types.
    /// Mono's message formatter copies OperationDescription.KnownTypes for asynchronous operations
    /// only, so known types added there alone never reach the serializers of synchronous ones.
    /// </summary>
    public class KnownTypesSerializerBehavior : DataContractSerializerOperationBehavior
    {
        private readonly List<Type> _knownTypes;

        public KnownTypesSerializerBehavior(OperationDescription operation, IEnumerable<Type> knownTypes)
            : base(operation)
        {
            _knownTypes = knownTypes.ToList();
        }

        /// <summary>
        /// Puts the behavior in place of the data contract serializer behavior of every operation
        /// of the endpoint.
        /// </summary>
        public static void Apply(ServiceEndpoint endpoint, IEnumerable<Type> knownTypes)
        {
            foreach (OperationDescription operation in endpoint.Contract.Operations)
            {
                var old = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                var behavior = new KnownTypesSerializerBehavior(operation, knownTypes);
                if (old != null)
                    behavior.MaxItemsInObjectGraph = old.MaxItemsInObjectGraph;
                operation.Behaviors.Add(behavior);
            }
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return base.CreateSerializer(type, name, ns, With(knownTypes));
        }

        public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
        {
            return base.CreateSerializer(type, name, ns, With(knownTypes));
        }

        private IList<Type> With(IList<Type> knownTypes)
        {
            return (knownTypes ?? new List<Type>()).Union(_knownTypes).ToList();
        }
    }
}
