/*
 * One Assembly entry from the license, holding an optional name, version and public key token.
 * Parse reads the Name, Version and PublicKey attributes, and a missing or empty attribute is
 * stored as null. A null field matches any assembly in CompareWith, so an entry with no attributes
 * matches every assembly.
 */
using System;
using System.Text;
using System.Reflection;
using System.Xml;

namespace MelroVan.License
{
    class LicensedAssembly
    {
        private readonly string _name;
        private readonly string _publicKey;
        private readonly Version _ver;

        private LicensedAssembly(XmlAttribute attrName, XmlAttribute attrVersion, XmlAttribute attrPublicTokenKey)
        {
            _name = (attrName != null && !string.IsNullOrEmpty(attrName.Value)) ? attrName.Value : null;
            _ver = (attrVersion != null && !string.IsNullOrEmpty(attrVersion.Value)) ? new Version(attrVersion.Value) : null;
            _publicKey = (attrPublicTokenKey != null && !string.IsNullOrEmpty(attrPublicTokenKey.Value)) ? attrPublicTokenKey.Value : null;
        }

        internal static LicensedAssembly Parse(XmlNode n)
        {
            return new LicensedAssembly(n.Attributes["Name"],
                n.Attributes["Version"],
                n.Attributes["PublicKey"]
                );
        }

        public bool CompareWith(Assembly asm)
        {
            // The name is compared case-insensitively against the manifest module's file name,
            // such as "Foo.dll", not against the assembly's simple name.
            bool bname = (_name != null) ? string.Compare(asm.ManifestModule.Name, _name, true) == 0 : true;
            bool bver = (_ver != null) ? _ver.CompareTo(asm.GetName().Version) == 0 : true;
            bool bpk = (_publicKey != null) ? getPublicKeyToken(asm) == _publicKey : true;
            return (bname && bpk != false && bver);
        }

        private string getPublicKeyToken(Assembly asm)
        {
            // Produces lower-case hex, two digits per byte; the equality in CompareWith is
            // case-sensitive, so the license value must also be lower case.
            byte[] token = asm.GetName().GetPublicKeyToken();
            StringBuilder sb = new StringBuilder();
            foreach (byte b in token)
                sb.AppendFormat(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
