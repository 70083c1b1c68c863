/*
 * Helpers that run objects through BinaryFormatter. Copy makes a deep copy by serializing into a
 * memory stream and deserializing back. ToArray returns the serialized bytes, and FromArray
 * rebuilds an object from bytes like those. Each call creates its own formatter and stream, so
 * calls share no state. Every object in the graph must be serializable, or BinaryFormatter throws.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace MelroVan

{
    public static class ObjectSerializer
    {
        public static object Copy(object original)
        {
            BinaryFormatter formatter = null;
            object newObject = null;
            using (MemoryStream stream = new MemoryStream())
            {
                formatter= new BinaryFormatter();
                formatter.Serialize(stream, original);
                // Deserialize reads from the current position, so the stream is rewound after
                // writing; otherwise it would start at the end.
                stream.Position = 0;
                newObject= formatter.Deserialize(stream);
            }
            return newObject;

        }
        public static byte[] ToArray(object original)
        {
            BinaryFormatter formatter = null;
            object newObject = null;
            byte[] buffer=null;
            using (MemoryStream stream = new MemoryStream())
            {
                formatter = new BinaryFormatter();
                formatter.Serialize(stream, original);
                stream.Position = 0;
                buffer = stream.ToArray();
            }
            return buffer;
        }
        public static object FromArray(byte[] source)
        {
            BinaryFormatter formatter = null;
            object newObject = null;
            using (MemoryStream stream = new MemoryStream())
            {
                stream.Write(source, 0, source.Length);
                // Rewinds after Write for the same reason, so Deserialize reads from the first
                // byte.
                stream.Position = 0;
                formatter = new BinaryFormatter();
                newObject = formatter.Deserialize(stream);
            }
            return newObject;
        }
    }
}
