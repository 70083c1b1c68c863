/*
 * Issues and reads forms-authentication tickets for the current web request, using two cookies:
 * the standard forms cookie for signed-in users and a separate cookie with a fixed name for
 * anonymous sessions. The constructor captures the request's HttpContext and the configured forms
 * timeout, so an instance belongs to the request it was created in. SignIn and AnonymousSignIn
 * build the same kind of ticket, encrypt it and add it to the response. GetAuthenticatedData and
 * GetAnonymousAuthenticatedData read the user data back on a later request, passing it through
 * EncodeData on the way in and DecodeData on the way out.
 */
using System;
using System.Web;
using System.Web.Security;

namespace EnterpriseFramework.Security.Common
{
    public class FormAuthenticationService : IAuthenticationService
    {
        /// <summary>
        /// Name of the cookie that carries the anonymous ticket, kept apart from
        /// FormsAuthentication.FormsCookieName so both cookies can exist side by side.
        /// </summary>
        private const string _AnonymousCookieName = "__Anonymous__";
        private readonly HttpContext _httpContext;
        private readonly TimeSpan _expirationTimeSpan;

        public FormAuthenticationService()
        {
            // Captured once, so every method of this instance works on the request that was
            // current when it was constructed.
            _httpContext = HttpContext.Current;
            // Sets the ticket lifetime, since expiration is the issue time plus this span; for
            // example, a 30-minute forms timeout with a ticket issued at 10:00 gives an expiry of
            // 10:30.
            _expirationTimeSpan = FormsAuthentication.Timeout;
        }
            
        /// <summary>
        /// Returns its input unchanged; both sign-in methods pass user data through it and the read
        /// methods pass it back through DecodeData, so the two must stay inverses of each other.
        /// </summary>
        private string EncodeData(string data)
        {
            return data;
        }

        private string DecodeData(string data)
        {
            return data;
        }
        #region IAuthenticationProvider Members

        /// <summary>
        /// Stores data in an encrypted ticket whose name is key, written under the anonymous
        /// cookie; the ticket is issued now and expires after the forms timeout.
        /// </summary>
        public virtual void AnonymousSignIn(string key, string data , bool createPersistentCookie)
        {
            DateTime now = DateTime.UtcNow.ToLocalTime();
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(
                1,
                key,
                now,
                now.Add(_expirationTimeSpan),
                createPersistentCookie,
                EncodeData(data),
                FormsAuthentication.FormsCookiePath);

            string encryptedTicket = FormsAuthentication.Encrypt(ticket);

            HttpCookie cookie = new HttpCookie(_AnonymousCookieName, encryptedTicket);
            cookie.HttpOnly = true;

            // Only persistent tickets give the cookie an explicit expiry; otherwise it is a
            // session cookie that the browser drops when it closes.
            if (ticket.IsPersistent)
            {
                cookie.Expires = ticket.Expiration;
            }

            // Secure flag, path and domain follow the forms configuration, so this cookie is sent
            // under the same rules as the forms cookie.
            cookie.Secure = FormsAuthentication.RequireSSL;
            cookie.Path = FormsAuthentication.FormsCookiePath;
            if (FormsAuthentication.CookieDomain != null)
            {
                cookie.Domain = FormsAuthentication.CookieDomain;
            }

            // Without a context or response the ticket is built but never sent.
            if (_httpContext != null && _httpContext.Response != null)
                _httpContext.Response.Cookies.Add(cookie);
        }
        /// <summary>
        /// Per-instance cache of the decoded anonymous data; an empty string means not yet read, so
        /// an empty payload is read from the cookie again on each call.
        /// </summary>
        private string _anonymousData = "";
        public virtual string GetAnonymousAuthenticatedData()
        {
            if (!string.IsNullOrEmpty(_anonymousData))
                return _anonymousData;

            // A missing anonymous cookie yields an empty string and leaves the cache empty.
            HttpCookie cookie = _httpContext.Request.Cookies[_AnonymousCookieName];
            if (cookie != null)
            {
                // Decrypts with the forms keys, the reverse of FormsAuthentication.Encrypt in
                // AnonymousSignIn.
                FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(cookie.Value);
                _anonymousData = DecodeData(ticket.UserData);
                return _anonymousData;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds the same ticket as AnonymousSignIn but writes it under the configured forms
        /// cookie name, which the forms module reads to set Request.IsAuthenticated on later
        /// requests.
        /// </summary>
        public virtual void SignIn(string key, string data , bool createPersistentCookie)
        {
            DateTime now = DateTime.UtcNow.ToLocalTime();
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(
                1,
                key,
                now,
                now.Add(_expirationTimeSpan),
                createPersistentCookie,
                EncodeData(data),
                FormsAuthentication.FormsCookiePath);

            string encryptedTicket = FormsAuthentication.Encrypt(ticket);

            HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, encryptedTicket);
            cookie.HttpOnly = true;

            if (ticket.IsPersistent)
            {
                cookie.Expires = ticket.Expiration;
            }

            cookie.Secure = FormsAuthentication.RequireSSL;
            cookie.Path = FormsAuthentication.FormsCookiePath;
            if (FormsAuthentication.CookieDomain != null)
            {
                cookie.Domain = FormsAuthentication.CookieDomain;
            }

            _httpContext.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Removes the forms cookie through FormsAuthentication; the anonymous cookie is left
        /// untouched.
        /// </summary>
        public virtual void SignOut()
        {
            FormsAuthentication.SignOut();
        }

        public virtual string GetAuthenticatedDataFromTicket(FormsAuthenticationTicket ticket)
        {
            if (ticket == null)
                throw new ArgumentNullException("ticket");

            return ticket.UserData;
        }

        /// <summary>
        /// Returns the forms ticket's user data only when the request is authenticated with a
        /// FormsIdentity; any other identity, or a missing context or request, gives null.
        /// </summary>
        public virtual string GetAuthenticatedData()
        {
            if (_httpContext != null && _httpContext.Request != null 
                && _httpContext.Request.IsAuthenticated && _httpContext.User.Identity is FormsIdentity)
            {
                FormsIdentity id = (FormsIdentity)_httpContext.User.Identity;
                string userData = (GetAuthenticatedDataFromTicket(id.Ticket));

                return DecodeData(userData);

            }
            return null;
        }

        /// <summary>
        /// True when the request carries an authenticated user; a missing context or any exception
        /// raised while reading it gives false.
        /// </summary>
        public bool IsAuthenticated 
        {
            get
            {
                try
                {
                    if (_httpContext != null && _httpContext.Request != null)
                    {
                        return _httpContext.Request.IsAuthenticated;
                    }
                }
                catch
                {
                }
                return false;
            }
        }

        /// <summary>
        /// True whenever the request carries the anonymous cookie at all; the ticket inside is not
        /// decrypted or checked for expiry.
        /// </summary>
        public bool IsAnonymous
        {
            get
            {
                try
                {
                    if (_httpContext != null && _httpContext.Request != null)
                    {
                        return _httpContext.Request.Cookies[_AnonymousCookieName] != null;
                    }
                }
                catch
                {
                }
                return false;
            }
        }
        #endregion
    }
}
