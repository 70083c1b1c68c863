using System;
using System.ComponentModel.DataAnnotations;
using System.Security.Principal;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security
{
    /// <summary>
    /// As an IIdentity this credential can back a .NET principal, carrying the user, role chain and
    /// office with it.
    /// </summary>
    public interface ILoginCredential:IIdentity
    {
        /// <summary>
        /// Identifies the corresponding user.
        /// </summary>
        User User { get; }
        /// <summary>
        /// gets hierarchy of logged in user. The first item of the array is the server side identifier
        /// </summary>
        Guid[] RoleHierarchy { get;}
        /// <summary>
        /// Gets the selected role
        /// on the client side it must be set by the role set by the user.
        /// Default is the first element of role hierarchy property.
        /// </summary>
        Guid SelectedRole { get; }
        /// <summary>
        /// Gets the current office
        /// </summary>
        Office CurrentOffice { get; }

    }
}
