/*
 * Serializable exception type that carries a message and, optionally, an inner exception.
 */
using System;

namespace MelroVan.License
{
    [Serializable]
    public class LicenseInitializationException : Exception
    {
        public LicenseInitializationException(string msg)
            : base(msg)
        {

        }

        public LicenseInitializationException(string msg, Exception inner)
            : base(msg, inner)
        {

        }
    }
}
