/*
 * Carries the caller's credential through a WCF call. ServerContext is an extension attached to
 * the current OperationContext that holds a user id, a credential and an authenticated flag.
 * ServiceContext takes its credential from that extension when one is attached, otherwise from
 * LoginCredential.CurrentLogin, and sends it as a message body member.
 */
using System;
using System.ServiceModel;
using EnterpriseFramework.Security;
using System.ServiceModel.Channels;

namespace WcfUtils
{
    public class ServerContext : IExtension<OperationContext>
    {
        private string _userId;
        private LoginCredential _token;
        private bool _isAuhtenticated;

        public string UserId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }

        public LoginCredential Token
        {
            get
            {
                return _token;
            }
            set
            {
                _token = value;
            }
        }

        public bool IsAuthenticated
        {
            get
            {
                return _isAuhtenticated;
            }
            set
            {
                _isAuhtenticated = value;
            }
        }

        /// <summary>
        /// The ServerContext attached to the current operation; null outside a WCF operation or
        /// when none is attached.
        /// </summary>
        public static ServerContext Current
        {
            get
            {
                if (System.ServiceModel.OperationContext.Current != null)
                    return System.ServiceModel.OperationContext.Current.Extensions.Find<ServerContext>();
                else
                    return null;
            }
        }

        /// <summary>
        /// True when any ServerContext is attached to the current operation and false outside a WCF
        /// operation; the loop scans every extension rather than stopping at the first match.
        /// </summary>
        public static bool IsServerValid
        {
            get
            {
                if (System.ServiceModel.OperationContext.Current == null)
                    return false;
                bool res = false;
                foreach (var itm in System.ServiceModel.OperationContext.Current.Extensions)
                {
                    if (itm is ServerContext)
                    {
                        res = true;
                    }
                }
                return res;
            }
        }

        #region IExtension<OperationContext> Members

        /// <summary>
        /// Nothing needs setting up or tearing down when the extension is attached to or removed
        /// from an operation context.
        /// </summary>
        public void Attach(System.ServiceModel.OperationContext owner)
        {
        }

        public void Detach(System.ServiceModel.OperationContext owner)
        {
        }

        #endregion
    }

    [Serializable]
    public class ServiceContext
    {        
        public ServiceContext(LoginCredential loginCredential)
        {
            Credential = loginCredential;
        }
        
        /// <summary>
        /// Prefers the server-side token, so code running inside a service call uses the caller's
        /// credential; outside one it falls back to the locally stored login, which may be null.
        /// </summary>
        public ServiceContext()
        {
            if (ServerContext.IsServerValid)
            {
                Credential = ServerContext.Current.Token;
            }
            else
            {
                Credential = LoginCredential.CurrentLogin;
            }
        }

        public void SetCredential(LoginCredential credential)
        {
            Credential = credential;
        }

        /// <summary>
        /// Sent in the message body; the private setter limits changes to the constructors and
        /// SetCredential.
        /// </summary>
        [MessageBodyMember]
        public LoginCredential Credential
        {
            get;
            private set;
        }
    }
}
