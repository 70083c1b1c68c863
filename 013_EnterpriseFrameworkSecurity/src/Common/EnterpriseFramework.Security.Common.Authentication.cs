using System.Web.Security;
using System.Security.Principal;

namespace EnterpriseFramework.Security.Common
{
    /// <summary>
    /// Authenticated and anonymous sign-ins keep separate data, each read back with its own getter.
    /// </summary>
    public interface IAuthenticationService
    {
        /// <summary>
        /// signIn a key and its data to a corresponding cookie.
        /// </summary>
        /// <param name="key">Key to register in authenticated context.</param>
        /// <param name="data">Data corresponding to key.</param>
        /// <param name="createPersistentCookie">Create a persistent cookie.</param>
        void SignIn(string key, string data, bool createPersistentCookie);
        /// <summary>
        /// SignOut authentication context.
        /// </summary>
        void SignOut();
        /// <summary>
        /// Gets data of cookie if it exists.
        /// </summary>
        /// <returns>Data of an authentication ticket.</returns>
        string GetAuthenticatedData();

        /// <summary>
        /// signIn a key and its data to a corresponding cookie.
        /// </summary>
        /// <param name="key">Key to register in authenticated context.</param>
        /// <param name="data">Data corresponding to key.</param>
        /// <param name="createPersistentCookie">Create a persistent cookie.</param>
        void AnonymousSignIn(string key, string data, bool createPersistentCookie);
        /// <summary>
        /// Gets data of cookie if it exists.
        /// </summary>
        /// <returns>Data of an authentication ticket.</returns>
        string GetAnonymousAuthenticatedData();
        /// <summary>
        /// Gets a value indicating whether the current environment is authenticated and not anonymous.
        /// </summary>
        /// <returns>True if the current environment is authenticated and not anonymous, otherwise false.</returns>
        bool IsAuthenticated { get; }
        /// <summary>
        /// Gets a value indicating whether the current environment is anonymous.
        /// </summary>
        /// <returns>True if the current environment is anonymous otherwise false.</returns>
        bool IsAnonymous { get; }

    }
}
