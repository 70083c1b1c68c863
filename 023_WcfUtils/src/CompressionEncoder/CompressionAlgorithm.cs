/*
 * Selects GZip or Deflate as the compression set in encoder configuration.
 */
namespace WcfUtils.CompressionEncoder
{
    public enum CompressionAlgorithm
    {
        GZip,
        Deflate
    }
}
