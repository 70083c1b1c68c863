/*
 * Singleton that issues 64-bit keys: each read of Key makes a new GUID and reads its first eight
 * bytes as a long, so keys come in no order and may be negative.
 */
using System;
using System.Collections;
using System.Configuration;

namespace EnterpriseFramework.Entity.Common.Base
{
    public class Identity
    {
        Hashtable keyContainer = new Hashtable();
        byte _serverKey = 1;
        /// <summary>
        /// Read from appSettings on each access, falling back to 1; byte.Parse throws for text that
        /// is not a number from 0 to 255.
        /// </summary>
        byte serverKey
        {
            get
            {
                var val = ConfigurationManager.AppSettings["ServerKey"];
                if (!string.IsNullOrWhiteSpace(val))
                    return byte.Parse(val);
                else
                    return _serverKey;
            }
        }
        Random random = new Random(999999999);

        public static Identity Instance = new Identity();

        private Identity() { }

        DateTime baseTime = new DateTime(2000, 1, 1, 0, 0, 0);
        public long Key
        {
            get
            {
                return getKey();
            }
        }
        long getKey()
        {
            var bytes = System.Guid.NewGuid().ToByteArray();
            long res = BitConverter.ToInt64(bytes,0); 
            return res;
        }
    }
}
