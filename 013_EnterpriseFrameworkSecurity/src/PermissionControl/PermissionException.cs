/*
 * Declares OperationEx, an Operation extended with an IViewItem address, and PermissionException,
 * a SecurityException raised with no message of its own.
 */
using System;
using System.Security;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.PermissionControl
{
    public class OperationEx : Operation
    {
        public IViewItem Address
        {
            get;
            set;
        }
    }

    [Serializable]
    public class PermissionException : SecurityException
    {
        public PermissionException()            
        {
        }
    }
}
