/*
 * Common state for value links: the member name, plus the Value, HasValueInitialized and Exception
 * that subclasses record. Code holding a link can read the last outcome without retrieving again.
 */
using System;

namespace EnterpriseFramework.Validation.ValueLinks
{
    internal abstract class MemberValueRetriever : IMemberValueRetriever
    {
        private string _name;

        public abstract bool TryRetrieve(object target, out object value);

        public abstract Type ValueType
        {
            get;
        }

        public MemberValueRetriever(string name)
        {
            _name = name;
        }

        public string MemberName
        {
            get {
                return _name;
            }
        }

        public bool HasValueInitialized
        {
            get;
            protected set;
        }

        public object Value
        {
            get;
            protected set;
        }

        public Exception Exception
        {
            get;
            protected set;
        }

        /// <summary>
        /// Null for properties and fields; for method links, the method's parameter types in
        /// declaration order.
        /// </summary>
        public virtual Type[] ParameterTypes
        {
            get;
            protected set;
        }

        public MemberValueKind Kind
        {
            get {
                // Chosen by runtime type; a subclass other than the four links throws.
                if (this is PropertyLink) return MemberValueKind.Property;
                else if (this is FieldLink) return MemberValueKind.Field;
                else if (this is ParameterLink) return MemberValueKind.MethodParameter;
                else if (this is ReturnLink) return MemberValueKind.MethodReturn;
                else throw new Exception("Invalid kind of IMemberValueRetriever: " + ToString());
            }
        }
    }
}
