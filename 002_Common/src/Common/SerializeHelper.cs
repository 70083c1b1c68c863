/*
 * Saves and loads objects with DataContractSerializer, passing the known types from
 * KnownTypeHelper each time. Files named by service live in ClientCache under the application base
 * directory as serviceName.srz; the other methods use a caller's path. Writes run on a background
 * task, while reads are synchronous and can also return a checksum of the file from CRCHelper.
 * MemorySerializer yields only such a checksum of an object's serialized form.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Common.DTO;
using LiquidEngine.Tools;

namespace Common
{
    public class SerializeHelper
    {

        public static void Serialize(string serviceName, object obj)
        {
            string filePath = Path(serviceName);
            serializeToFile(filePath, obj);
        }

        public static void SerializeToFile(string filePath, object obj)
        {
            serializeToFile(filePath, obj);
        }

        private static DataContractSerializer GetDataContractSerializer(object obj)
        {
            var list = KnownTypeHelper.KnownTypes.ToList();//required in data contract serializer
            DataContractSerializer ss;
            // A DTOContainer is always serialized with DTOContainer as the root type, even when a
            // subclass is passed; other objects use their runtime type.
            if (obj is DTOContainer)
            {
                try
                {
                    ss = new DataContractSerializer(typeof(DTOContainer), list);

                }
                catch (Exception e)
                {
                    throw new Exception("knowntype is not valid.", e);
                }

            }
            else
            {
                ss = new DataContractSerializer(obj.GetType(), list);

            }
            return ss;
        }

        /// <summary>
        /// Returns the checksum of the serialized bytes, read from the start after rewinding, and
        /// not the bytes themselves.
        /// </summary>
        public static string  MemorySerializer(object obj)
        {
            using (var ms = new MemoryTributary())
            {
                var ss = GetDataContractSerializer(obj);
                ss.WriteObject(ms, obj);
                ms.Seek(0, SeekOrigin.Begin);
                var crc = CRCHelper.Claculate(ms);
                ms.Close();
                return crc;
            }
        }

        public static T DeSerialize<T>(string serviceName)
        {
            string filePath = Path(serviceName);
            return deSerialize<T>(filePath);

        }

        public static T DeSerializeFile<T>(string filePath)
        {
            return deSerialize<T>(filePath);
        }

        public static T DeSerialize<T>(string serviceName, out string CRC)
        {
            return deSerialize<T>(serviceName, out CRC);

        }
        private static void serializeToFile(string filePath, object obj)
        {
            // The call returns once the task is queued, so the file may not exist yet when
            // Serialize or SerializeToFile returns. An existing file is deleted first because
            // OpenWrite does not truncate, so no old bytes remain past the new end.
            Task.Factory.StartNew(() =>
            {
                if (File.Exists(filePath))
                    File.Delete(filePath);
                using (FileStream writer = File.OpenWrite(filePath))
                {
                    var ss = GetDataContractSerializer(obj);
                    ss.WriteObject(writer, obj);
                    writer.Close();
                }
            });

        }
        /// <summary>
        /// A missing file or a SerializationException yields default(T) with CRC left empty. On
        /// success the stream is rewound and CRC is computed over the whole file.
        /// </summary>
        private static T deSerialize<T>(string serviceName, out string CRC)
        {
            CRC = string.Empty;

            string filePath = Path(serviceName);
            if (!File.Exists(filePath))
                return default(T);

            T obj = default(T);
            using (var reader = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var list = KnownTypeHelper.KnownTypes;
                var ss = new DataContractSerializer(typeof(T), list);
                try
                {
                    obj = (T)ss.ReadObject(reader);
                }
                catch (SerializationException)
                {
                    return default(T);
                }
                reader.Seek(0, SeekOrigin.Begin);
                CRC = CRCHelper.Claculate(reader);
                reader.Close();
            }
            return obj;
        }

        /// <summary>
        /// Unlike the CRC overload, exceptions from ReadObject reach the caller here; only a
        /// missing file yields default(T).
        /// </summary>
        private static T deSerialize<T>(string filePath)
        {
            if (!File.Exists(filePath))
                return default(T);

            T obj = default(T);
            using (var reader = new FileStream(filePath, FileMode.Open))
            {
                var ss = new DataContractSerializer(typeof(T), KnownTypeHelper.KnownTypes);
                obj = (T)ss.ReadObject(reader);
                reader.Close();
            }
            return obj;
        }

        public static string CurrentDir
        {
            get
            {
                // The folder is checked and created on every access, so callers need not create
                // it.
                string dir = AppDomain.CurrentDomain.BaseDirectory + "\\ClientCache";
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                return dir;
            }
        }

        private static string Path(string serviceName)
        {
            string PathStr = CurrentDir + "\\" + serviceName + ".srz";
            return PathStr;
        }

    }
}
