/*
 * Defines the exceptions raised by the login code, all deriving from SecurityException through
 * CredentialException. AuthenticationException carries the user name and whether the password was
 * wrong or the user was not found. AuthenticationLockUserException carries the rounded minutes the
 * user must wait. Their extra properties have internal setters, so only this assembly fills them,
 * through object initializers.
 */
using System;

namespace EnterpriseFramework.Security
{
    [Serializable]
    public class CredentialException : System.Security.SecurityException
    {
        public CredentialException(string msg) : base(msg) { }

        public CredentialException(string msg, Exception inner) : base(msg, inner) { }
    }

    [Serializable]
    public class AuthenticationException : CredentialException
    {
        public string UserName { get; internal set; }

        public AuthenticationFailureReason Reason { get; internal set; }

        public AuthenticationException(string msg) : base(msg) { }

        public AuthenticationException(string msg, Exception inner) : base(msg, inner) { }
    }

    [Serializable]
    public class AuthenticationLockUserException : CredentialException
    {
        public string UserName { get; internal set; }
        public double WaitMinutes { get; internal set; }

        public AuthenticationLockUserException(string msg) : base(msg) { }

        public AuthenticationLockUserException(string msg, Exception inner) : base(msg, inner) { }
    }

    public enum AuthenticationFailureReason
    {
        WrongPassword,
        UserNotFound
    }
}
