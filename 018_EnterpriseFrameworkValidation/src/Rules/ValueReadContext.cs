/*
 * Carries a value to a sink. Value and Type hold what the link retrieved, and the sink writes
 * NewValue and NewType, which ValueAccessContext returns in their place.
 */
using System;
using EnterpriseFramework.Validation.ValueLinks;

namespace EnterpriseFramework.Validation.Rules
{
    public class ValueReadContext
    {
        internal ValueReadContext(object value, Type type)
        {
            Value = value;
            Type = type;
        }

        public object Value
        {
            get;
            private set;
        }

        public Type Type
        {
            get;
            private set;
        }

        public object NewValue
        { get; set; }

        public Type NewType
        { get; set; }
    }
}
