/*
 * Defines a custom header: a name, a namespace, a value and a CustomHeaderType tag, all exposed
 * through ICustomHeader. The header part's Validate requires a non-blank name and a non-null
 * value. Its Build leaves the subscribe request unchanged, so the header data can be read only
 * through the ICustomHeader properties.
 */
using System;

using EnterpriseFramework.Notification.Elements;

namespace EnterpriseFramework.Notification.Builder.Subscription.Parts
{
    public enum CustomHeaderType { NotifyTo, ReportTo }

    public interface ICustomHeader
    {
        string Name { get; }
        string Namespace { get; }
        object Value { get; }
        CustomHeaderType Type { get; }        
    }

    internal class HeaderSubscriptionPart : ISubscribeRequestPart, ICustomHeader
    {
        private string _name;
        private string _ns;
        private object _value;
        private CustomHeaderType _type;

        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <param name="ns"></param>
        /// <param name="value"></param>
        public HeaderSubscriptionPart(CustomHeaderType type, string name, string ns, object value)
        {
            this._type = type;

            this._name = name;
            this._ns = ns;
            this._value = value;
        }

        public void Validate()
        {
            if (_name == null || _name.Trim().Length == 0)
                throw new BuildPartException("Name of header can not be null or empty.");

            // The namespace may be null or empty; only the name and the value are checked.
            if (_value == null)
                throw new BuildPartException("Value of header can not be null.");
        }

        public void Build(SubscribeRequest request)
        {
        }

        public string Name { get { return _name; } }
        public string Namespace { get { return _ns; } }
        public object Value { get { return _value; } }
        public CustomHeaderType Type { get { return _type; } }
    }
}
