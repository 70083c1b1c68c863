using System;
using EnterpriseFramework.Security;
using WcfUtils;

namespace Common
{
    public static class CacheHelper
    {
        /// <summary>
        /// The name of a type's cached list for an office, as "Namespace.Type_office". A null office
        /// means the current one, so a read without an office finds what was written for it.
        /// </summary>
        public static string GetCacheName(Type cacheDataType, long? officeRef)
        {
            if (cacheDataType == null)
                throw new ArgumentNullException("cacheDataType");
            return cacheDataType.FullName + "_" + (officeRef.HasValue ? officeRef.Value : CurrentOfficeRef);
        }

        /// <summary>
        /// The office of the call's server context, else of the current login; 0 without either.
        /// </summary>
        private static long CurrentOfficeRef
        {
            get
            {
                try
                {
                    if (ServerContext.IsServerValid)
                        return ServerContext.Current.Token.CurrentOffice.OfficeRef.Value;
                    if (LoginCredential.CurrentLogin != null)
                        return LoginCredential.CurrentLogin.CurrentOffice.OfficeRef.Value;
                }
                catch { }
                return 0;
            }
        }
    }
}
