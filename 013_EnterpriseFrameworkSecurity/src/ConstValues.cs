using System;

namespace EnterpriseFramework.Security
{
    /// <summary>
    /// Namespace, Name and Version together identify an application, the same fields the validators
    /// require when no ID is given.
    /// </summary>
    public interface IApplicationIdentifier
    {
        string Namespace { get; }

        string Name { get; }

        string Version { get; }

    }
}

namespace EnterpriseFramework.Security.Common
{
    /// <summary>
    /// Identifies the reason a user fails to log on to the GARDEVIO framework.
    /// </summary>
    public enum AuthenticationFailureReason
    {
        WrongPassword,
        UserNotFound
    }
   
}
