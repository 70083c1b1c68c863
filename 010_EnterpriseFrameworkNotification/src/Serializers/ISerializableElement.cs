namespace EnterpriseFramework.Notification.Serializers
{
    /// <summary>
    /// An element that SerializerFactory has a serializer for.
    /// </summary>
    public interface ISerializableElement
    {
    }

    /// <summary>
    /// The serializer of one element, which both reads and writes it.
    /// </summary>
    public interface IElementSerializer : IElementReader, IElementWriter
    {
    }
}
