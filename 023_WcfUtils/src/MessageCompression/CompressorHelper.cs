/*
 * Compresses and decompresses whole byte arrays in memory with GZip or Deflate, and builds the
 * compression streams that the encoder uses for streamed messages. Each stream is made with
 * leaveOpen, so the caller keeps ownership of the stream underneath.
 */
using System.IO;
using System.IO.Compression;

namespace WcfUtils.MessageCompression
{
    /// <summary>
    /// Compresses and decompresses bytes with the chosen algorithm.
    /// </summary>
    public static class CompressorHelper
    {
        public enum CompressionType
        {
            GZIP,
            DEFLATE
        }

        public static byte[] Compress(byte[] data, CompressionType type)
        {
            using (var output = new MemoryStream())
            {
                // The compression stream is disposed before ToArray because disposing writes the
                // final block; reading output earlier would give incomplete data.
                using (var zip = CreateStream(output, CompressionMode.Compress, type))
                {
                    zip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public static byte[] Decompress(byte[] data, CompressionType type)
        {
            using (var input = new MemoryStream(data))
            using (var zip = CreateStream(input, CompressionMode.Decompress, type))
            using (var output = new MemoryStream())
            {
                // Reads the compressed input to its end, so the output array holds the whole
                // decompressed payload.
                zip.CopyTo(output);
                return output.ToArray();
            }
        }

        internal static Stream CreateStream(Stream stream, CompressionMode mode, CompressionType type)
        {
            if (type == CompressionType.GZIP)
                return new GZipStream(stream, mode, true);
            return new DeflateStream(stream, mode, true);
        }
    }
}
