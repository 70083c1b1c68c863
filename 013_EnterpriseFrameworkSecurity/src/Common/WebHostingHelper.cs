/*
 * Web hosting helpers that report whether the code runs under ASP.NET hosting, pick the
 * authentication service for the configured mode, and find the caller's IP address. The IP lookup
 * first confirms that a request exists, then prefers a forwarding header and falls back to the
 * connection address. It then normalizes the loopback address and strips a port suffix.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Hosting;

namespace EnterpriseFramework.Security.Common
{
    public class WebHostingHelper
    {
        public static bool IsHosted
        {
            get { return HostingEnvironment.IsHosted; }
        }

        /// <summary>
        /// Get an implementation of authentication services depind on Authentication mode in web.config file
        /// </summary>
        public static IAuthenticationService Authentication
        {
            get
            {
                // The section is read on every access, and each access returns a new service
                // object. Modes other than Forms and Windows, such as None, end in
                // AuthenticationException.
                var section = (AuthenticationSection)ConfigurationManager.GetSection("system.web/authentication");

                if (section.Mode == AuthenticationMode.Forms)
                    return new FormAuthenticationService();

                if (section.Mode == AuthenticationMode.Windows)
                    return new WindowsAuthenticationService();

                throw new AuthenticationException("Authentication mode must be set in web configuration.");
            }
        }

        protected static bool IsRequestAvailable()
        {
            if (HttpContext.Current == null)
                return false;

            try
            {
                // Outside a request, for example during application start under IIS integrated
                // mode, reading Request throws HttpException instead of returning null, so the
                // catch is needed.
                if (HttpContext.Current.Request == null)
                {
                    return false;
                }
            }
            catch (HttpException)
            {
                return false;
            }

            return true;
        }

        public static string GetCurrentIpAddress()
        {
            if (IsRequestAvailable() == false)
                return string.Empty;
            var result = "";
            if (HttpContext.Current.Request.Headers != null)
            {
                var forwardedHttpHeader = "X-FORWARDED-FOR";
                // The header name defaults to X-FORWARDED-FOR, and the ForwardedHTTPheader app
                // setting can replace it; the name is matched ignoring case.
                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["ForwardedHTTPheader"]))
                {
                    forwardedHttpHeader = ConfigurationManager.AppSettings["ForwardedHTTPheader"];
                }
                var xForwardedForHeader = HttpContext.Current.Request.Headers.AllKeys
                    .Where(x => forwardedHttpHeader.Equals(x, StringComparison.InvariantCultureIgnoreCase))
                    .Select(k => HttpContext.Current.Request.Headers[k])
                    .FirstOrDefault();
                if (!string.IsNullOrEmpty(xForwardedForHeader))
                {
                    // take the first address in the header
                    var lastIpAddress = (xForwardedForHeader.Split(new[] { ',' })).FirstOrDefault();
                    result = lastIpAddress;
                }
            }
            // get the UserHostAddress if we could not find a header that we wanted
            if (string.IsNullOrEmpty(result) && HttpContext.Current.Request.UserHostAddress != null)
            {
                result = HttpContext.Current.Request.UserHostAddress;
            }

            if (result == "::1")
                result = "127.0.0.1";

            if (string.IsNullOrEmpty(result) == false)
            {
                var index = result.IndexOf(":", StringComparison.InvariantCultureIgnoreCase);
                // Exactly one colon after the first character marks an IPv4 address with a port,
                // and the port is cut off. IPv6 text has several colons and is kept whole.
                if (index > 0 && index == result.LastIndexOf(':'))
                    result = result.Substring(0, index);
            }

            return result;
        }

    }
}
