/*
 * Answers license questions from a signed license XML: whether the runtime and debug features are
 * on, whether an assembly is listed, and whether the loaded MelroVan edition and version match.
 * The constructor accepts only callers that pass MelroVanAssembly.IsMelroVanTrusted, then builds a
 * LicenseReader from the provider. Each XML query goes through LicenseReader.Document, which
 * validates the signature again and reparses the text on every access. Listed assemblies are
 * parsed once and cached in a static array shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Linq;

namespace MelroVan.License
{
    /// <summary>
    /// 检查License文件，License中的Assembly项记录了授权的信息，如果对应的Assembly的信息不在License文件中，那么MelroVan认为该Assembly没有被授权
    /// </summary>
    class LicenseManager : MarshalByRefObject, ILicenseInfo
    {
        /// <summary>
        /// Static, so the list parsed from the first LicenseManager's license is reused by every
        /// later instance, whatever provider that instance was built with.
        /// </summary>
        private static LicensedAssembly[] _listFiles;
        private LicenseReader _container;
        
        public LicenseManager(ILicenseProvider provider)
        {
            // Only MelroVan assemblies may create this object; the calling assembly is taken from
            // the stack.
            Assembly caller = Assembly.GetCallingAssembly();
            if(!MelroVanAssembly.IsMelroVanTrusted(caller))
                throw new System.Security.SecurityException("Could not create an LicenseManager object from this calling assembly: " + caller.ToString());
                
            _container = new LicenseReader(provider);
        }
        #region ILicenseInfo Members
        public bool CanRuntime
        {
            get
            {
                // Convert.ToBoolean needs the element text to be "True" or "False", in any letter
                // case.
                return Convert.ToBoolean(_container.Document.DocumentElement.SelectSingleNode("//License/Features/Runtime").InnerText);
            }
        }

        public bool CanDebug
        {
            get
            {
                return Convert.ToBoolean(_container.Document.DocumentElement.SelectSingleNode("//License/Features/Debug").InnerText);
            }
        }

        private LicensedAssembly[] getFiles()
        {
            if (_listFiles == null)
            {
                // The leading // lets the query match Assembly elements under
                // License/Product/Files anywhere in the document.
                XmlNodeList nodeList = _container.Document.DocumentElement.SelectNodes("//License/Product/Files/Assembly");
                List<LicensedAssembly> list = new List<LicensedAssembly>();
                foreach (XmlNode n in nodeList)
                {
                    list.Add(LicensedAssembly.Parse(n));
                }
                _listFiles = list.ToArray();
            }
            return _listFiles;
        }

        /// <summary>
        /// Check whether the assembly exists in the license file or not
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public bool Contains(Assembly assembly)
        {
            //check weather assembly exists in the license file or not
            LicensedAssembly[] files = getFiles();
            // One matching entry is enough; an empty list means no assembly is licensed.
            foreach (LicensedAssembly file in files)
                if (file.CompareWith(assembly))
                    return true;
            return false;
        }

        private bool containsAttr(XmlNode n, string attr)
        {
            System.Xml.XmlAttribute a = n.Attributes[attr];
            if (a == null) return false;
            return true;
        }

        /// <summary>
        /// The first MelroVan assembly carrying a version attribute decides the result; without one
        /// the edition check fails.
        /// </summary>
        public bool IsCorrectEdition()
        {
            //get current AppDomain's all assemblies
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asm in asms)
            {
                //if the assembemly is the assembly of the MelroVan
                if (MelroVanAssembly.IsMelroVanTrusted(asm))
                {
                    // Only the first MelroVanVersionAttribute is used; a trusted assembly without
                    // one is skipped and the loop moves on.
                    object[] vers = asm.GetCustomAttributes(typeof(MelroVanVersionAttribute), false);
                    if (vers.Length > 0)
                    {
                        MelroVanVersionAttribute ver = vers[0] as MelroVanVersionAttribute;
                        // Enum.Parse in getLicEdition is case-sensitive, and it throws for a name
                        // that MelroVanEdition does not define.
                        return ver.Edition == getLicEdition() && compareVersion(ver.Version, getLicVersion());
                    }
                }
            }
            return false;
        }

        private bool compareVersion(string attrVersion, string licVersion)
        {
            string[] attrArr = attrVersion.Split('.');
            string[] licArr = licVersion.Split('.');
            for (int i = 0; i < attrArr.Length; i++)
            {
                if (licArr[i] != "*" && attrArr[i] != licArr[i])
                    return false;
            }
            return true;
        }

        private string getLicVersion()
        {
            return _container.Document.SelectSingleNode("//License/Version").InnerText;
        }

        private MelroVanEdition getLicEdition()
        {
            string edition = _container.Document.SelectSingleNode("//License/Edition").InnerText;
            return (MelroVanEdition)Enum.Parse(typeof(MelroVanEdition), edition);
        }

        /// <summary>
        /// Returns true, so the machine condition in LicenseValidator never rejects an assembly.
        /// </summary>
        public bool IsCorrectMachine()
        {
            return true;
        }

        #endregion
    }
}
