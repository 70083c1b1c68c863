/*
 * Loads a base64-encoded, signed license XML from a provider and checks its signature against a
 * key derived from the executing MelroVan assembly. The decoded text is held in a read-only
 * SecureString and turned back into a string whenever it is needed. Document validates the
 * signature again on every access and throws LicenseInitializationException on failure. Otherwise
 * it returns a fresh XmlDocument parsed from the text.
 */
using System;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Reflection;
using System.Security;

using MelroVan.Security;
using MelroVan.StringUtility;

namespace MelroVan.License
{
    /// <summary>
    /// License Reader for the signed license file
    /// </summary>
    class LicenseReader
    {
        
        private SecureString _ssLic;
        
        public LicenseReader(ILicenseProvider provider)
        {
            string licStr = Encoding.Default.GetString(Convert.FromBase64String(provider.ReadLicense()));
            _ssLic = new SecureString();
            foreach (char c in licStr) _ssLic.AppendChar(c);
            _ssLic.MakeReadOnly();
            // The result is not checked here; an invalid signature shows up only when Document is
            // read.
            Validate(Assembly.GetExecutingAssembly());
        }
        
        public string LicenseString
        {
            get
            {
                return StringUtil.GetString(_ssLic);
            }
        }

        private bool Validate(Assembly asm)
        {
            bool valid = false;
            using (System.IO.Stream licStream = new System.IO.MemoryStream(Encoding.Default.GetBytes(LicenseString)))
            {
                XmlDigitalSignature sig = new XmlDigitalSignature(licStream);
                valid = sig.ValidateXml(SecurityKeyFactory.CreateByAssembly(asm));
            }
            return valid;
        }

        public XmlDocument Document
        {
            get
            {
                Assembly asm = Assembly.GetExecutingAssembly();

                if (!Validate(asm))
                    throw new LicenseInitializationException("Invalid license file. License does not match the MelroVan assembly: " + asm.ToString());
                
                //return xml document
                XmlDocument doc = new XmlDocument();
                // A null resolver keeps parsing from fetching external DTDs or entities.
                doc.XmlResolver = null;
                doc.LoadXml(this.LicenseString);
                return doc;
            }
        }
    }
}
