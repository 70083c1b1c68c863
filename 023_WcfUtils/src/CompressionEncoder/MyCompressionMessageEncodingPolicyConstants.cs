/*
 * Name, namespace and prefix that identify the compression policy assertion the importer looks for
 * in service metadata.
 */
namespace WcfUtils.CompressionEncoder
{
    internal static class MyCompressionMessageEncodingPolicyConstants
    {
        public const string GZipEncodingName = "GZipEncoding";
        public const string GZipEncodingNamespace = "http://www.enterpriseframework.org/samples/2008/01";
        public const string GZipEncodingPrefix = "gzip";
    }
}
