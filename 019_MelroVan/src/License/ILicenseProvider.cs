/*
 * Contract for a source that returns license text as a string.
 */
using System.IO.Compression;

namespace MelroVan.License
{
    public interface ILicenseProvider
    {
        string ReadLicense();
    }
}
