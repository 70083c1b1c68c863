// Stand-in for SevenZipSharp (namespace SevenZip), which no package source here serves: only the
// two members ZipHelper calls. It compresses with the framework's Deflate, not 7z's LZMA, so its
// bytes are read back only by this stand-in.
using System.IO;
using System.IO.Compression;

namespace SevenZip
{
    public static class SevenZipCompressor
    {
        public static byte[] CompressBytes(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var deflate = new DeflateStream(output, CompressionLevel.Optimal))
                    deflate.Write(data, 0, data.Length);
                return output.ToArray();
            }
        }
    }

    public static class SevenZipExtractor
    {
        public static byte[] ExtractBytes(byte[] data)
        {
            using (var deflate = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                deflate.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
