/*
 * License contract that checks edition, machine, and whether a given assembly is covered.
 */
using System.Xml.Serialization;
using System.Reflection;
using System.Security.Cryptography;
using MelroVan.Security;
namespace MelroVan.License
{
    interface ILicenseInfo
    {
        bool IsCorrectEdition();
        bool IsCorrectMachine();
        bool Contains( Assembly assembly);
    }
}
