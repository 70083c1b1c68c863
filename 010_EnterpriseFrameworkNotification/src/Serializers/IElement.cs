/*
 * Contracts for types that read themselves from an XmlReader or write themselves to an XmlWriter.
 */
using System.Xml;

namespace EnterpriseFramework.Notification.Serializers
{
    public interface IElementReader
    {
        void Read(XmlReader reader);
    }

    public interface IElementWriter
    {
        void Write(XmlWriter writer);
    }
}
