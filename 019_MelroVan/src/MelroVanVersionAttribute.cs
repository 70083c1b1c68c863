/*
 * Assembly-level attribute, at most one per assembly and not inherited, that records an edition
 * and a version string; both are stored as given, without checks, and only read back.
 */
using System;

namespace MelroVan
{
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
    public sealed class MelroVanVersionAttribute : Attribute
    {
        private readonly string _version;
        private readonly MelroVanEdition _edition;

        public MelroVanVersionAttribute(MelroVanEdition edition, string version)
        {
            _version = version;
            _edition = edition;
        }

        public string Version
        {
            get { return _version; }
        }

        public MelroVanEdition Edition
        {
            get { return _edition; }
        }
    }
}
