/*
 * Enforces licensing for the code on the current thread's call stack. LicensedLibraryAttribute
 * runs the check through LicenseValidator.Validate when the runtime asks it for a permission. The
 * validator walks every stack frame, skips runtime and MelroVan assemblies, and checks each
 * remaining assembly once. For each one it registers the provider named by the assembly's
 * LicenseProviderAttribute in the shared UserLicense registry, unless one is already there. It
 * then asks a LicenseManager built on that provider whether the assembly is listed and the edition
 * matches. All assemblies are checked before a failing one is reported by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.Security.Permissions;
using System.Reflection;
using System.Diagnostics;
using System.Threading;

namespace MelroVan.License
{
    /// <summary>
    /// 从当前Domain的调用堆栈中查找是否返回相应的
    /// </summary>
    class LicenseValidator
    {
        private const string NET_CORLIB = "mscorlib";

        public LicenseValidator()
        {
        }

        public void Validate()
        {
            testLicense(null);
        }

        /// <summary>
        /// Every assembly on the current stack except runtime and MelroVan assemblies must be
        /// licensed; checking any of them throws for the first failure.
        /// </summary>
        private void testLicense(object fake)
        {
            // Maps each checked assembly to its result, so an assembly that appears in many frames
            // is checked only once.
            Dictionary<Assembly, bool> dicLibs = new Dictionary<Assembly, bool>();
            StackTrace stackTrace = new StackTrace(Thread.CurrentThread, true); 
            //当前调用堆视栈长
            for (int i = 0; i < stackTrace.FrameCount; ++i)
            {
                StackFrame frm = stackTrace.GetFrame(i);
                Assembly asm = frm.GetMethod().ReflectedType.Assembly;
                //对于系统类库，或者MelroVan库，信任它们的调用
                if (MelroVanAssembly.IsCorLibTrusted(asm) || MelroVanAssembly.IsMelroVanTrusted(asm))
                    continue;

                //如果以前已经检查过该Assembly，那么跳过
                if (dicLibs.ContainsKey(asm))
                    continue;

                dicLibs.Add(asm, checkAssembly(asm));
            }

            foreach (KeyValuePair<Assembly, bool> pair in dicLibs)
            {
                if (!pair.Value)
                    licException(pair.Key);
            }
        }

        private bool checkAssembly(Assembly caller)
        {
            ILicenseInfo lic = null;
            //获取当前Assembly上的Provider
            LicenseProviderAttribute licattr = Attribute.GetCustomAttribute(caller, typeof(LicenseProviderAttribute)) as LicenseProviderAttribute;
            // Registration happens only the first time; a provider registered earlier, whether by
            // code or by a previous check, takes precedence over the attribute.
            if (licattr != null && !UserLicense.LicenseProviderRegistry.Exists(caller))
                UserLicense.LicenseProviderRegistry.Register(caller, Activator.CreateInstance(licattr.ProviderType) as ILicenseProvider);

            // Null when the assembly has neither the attribute nor a registered provider, and that
            // counts as unlicensed.
            ILicenseProvider provider = UserLicense.LicenseProviderRegistry.GetProvider(caller);
            if (provider != null)
            {
                // A new LicenseManager, and with it a new read of the license, is created for
                // every checked assembly.
                lic = new LicenseManager(provider);
                // The assembly must be listed in the license and the loaded MelroVan edition and
                // version must match.
                if (lic.Contains(caller) == true && lic.IsCorrectEdition() == true && lic.IsCorrectMachine() == true)
                    return true;
            }
            return false;
        }

        private bool sameas(byte[] b1, byte[] b2)
        {
            if (b1 == null || b2 == null) return false;
            if (b1.Length != b2.Length) return false;
            for (int i = 0; i < b1.Length; i++)
                if (b1[i] != b2[i]) return false;
            return true;
        }

        static void licException(Assembly caller)
        {
            throw new LicenseInitializationException("Invalid license file for: " + caller.FullName);
        }
    }

    public class LicensedLibraryAttribute : CodeAccessSecurityAttribute
    {
        public LicensedLibraryAttribute(SecurityAction action)
            : base(action)
        { }

        public override System.Security.IPermission CreatePermission()
        {
            new LicenseValidator().Validate();
            // Reached only when Validate did not throw.
            return new StrongNameIdentityPermission(PermissionState.Unrestricted);
        }
    }
}
