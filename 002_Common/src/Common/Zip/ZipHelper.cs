/*
 * Packs objects or raw bytes into 7-Zip compressed byte arrays and back. Zip serializes the object
 * graph with BinaryFormatter and compresses the result. Extract<T> decompresses and deserializes,
 * while the non-generic Extract returns the decompressed bytes unchanged. Any failure inside each
 * method is replaced by a plain Exception with a fixed message, and the original cause is not
 * passed on.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SevenZip;

namespace Common.Zip
{
    public class ZipHelper
    {
        /// <summary>
        /// The value's type and everything it references must be marked serializable, or
        /// BinaryFormatter throws, which surfaces here as the generic exception.
        /// </summary>
        public static Byte[] Zip(Object value)
        {
            try
            {

                BinaryFormatter bf = new BinaryFormatter();
                MemoryStream ms = new MemoryStream();
                bf.Serialize(ms, value);
                Stream.Synchronized(ms);

                byte[] q = ms.ToArray();
                byte[] qq = SevenZipCompressor.CompressBytes(q);
                return qq;
            }
            catch
            {
                throw new Exception("Content file for zip is not valid");
            }
        }

        public static T Extract<T>(byte[] zipfile)
        {

            T ret = default(T);
            try
            {
                // Expects bytes in the format that CompressBytes produces, such as the output of
                // Zip.
                byte[] bytes = SevenZipExtractor.ExtractBytes(zipfile);


                MemoryStream ms = new MemoryStream(bytes);
                Stream stream = System.IO.Stream.Synchronized(ms);
                stream.Seek(0, SeekOrigin.Begin);

                BinaryFormatter bf = new BinaryFormatter();
                // The cast to T throws if the root of the stored graph is of another type, and
                // that too is reported as the generic exception.
                ret = (T)bf.Deserialize(stream, null);


                return ret;
            }
            catch (Exception exception)
            {
                throw new Exception("Content zip file is not valid");
            }
        }

        public static Byte[] Extract(byte[] zipfile)
        {
            try
            {
                byte[] bytes = SevenZipExtractor.ExtractBytes(zipfile);

                MemoryStream ms = new MemoryStream(bytes);
                Stream stream = System.IO.Stream.Synchronized(ms);
                stream.Seek(0, SeekOrigin.Begin);
                // The buffer is sized from the stream length, so a single Read on the memory
                // stream fills it with all the decompressed bytes.
                byte[] data123 = new byte[stream.Length];
                stream.Read(data123, 0, data123.Length);
                return data123;
            }
            catch (Exception exception)
            {
                throw new Exception("Content zip file is not valid");
            }
        }
    }
}
