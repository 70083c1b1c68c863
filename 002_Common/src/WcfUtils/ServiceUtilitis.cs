/*
 * Inside a WCF operation whose ServerContext is not yet valid, records the caller's credential as
 * a new ServerContext extension and in an AppDomain data slot. Outside an operation, or once the
 * context is valid, nothing happens.
 */
using System;
using System.ServiceModel;
using EnterpriseFramework.Security;
using System.ServiceModel.Channels;
using Commons;

namespace WcfUtils
{
    public class ServiceUtilitis
    {
        private const string LOGIN_SLOT_NAME = "__EnterpriseFramework__UserCredential__";

        public static void SetCurrentServerContext(ServiceContext context)
        {
            if (OperationContext.Current != null)
            {
                if (!ServerContext.IsServerValid)
                {
                    ServerContext sc = new ServerContext();
                    sc.Token = context.Credential;
                    OperationContext.Current.Extensions.Add(sc);

                    // The slot is shared across the whole AppDomain, not just this operation.
                    AppDomain.CurrentDomain.SetData(LOGIN_SLOT_NAME, context.Credential);
                }
            }
        }
    }
}
