/*
 * Value link for a property. TryRetrieve reads it through reflection with no index arguments and
 * records the value, the success flag and any exception on the link.
 */
using System;
using System.Reflection;

namespace EnterpriseFramework.Validation.ValueLinks
{
    internal class PropertyLink : MemberValueRetriever
    {
        private PropertyInfo _propertyInfo;

        public PropertyLink(PropertyInfo pi)
            : base(pi.Name)
        {
            _propertyInfo = pi;
            ParameterTypes = null;
        }

        public override bool TryRetrieve(object target, out object value)
        {
            object result = null;
            try
            {
                // An indexer needs index arguments, so reading one throws and ends in the catch.
                result = _propertyInfo.GetValue(target, null);
                value = result;
                HasValueInitialized = true;
                return true;
            }
            catch (Exception ex)
            {
                Exception = ex;
                value = null;
                HasValueInitialized = false;
                Value = null;
                return false;
            }
            finally
            {
                // The finally block runs after both paths, so Value ends as either the value read
                // or null.
                Value = result;
            }
        }

        public override Type ValueType
        {
            get {
                return _propertyInfo.PropertyType;
            }
        }
    }
}
