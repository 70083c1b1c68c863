using System;
using System.Security;

namespace EnterpriseFramework.Security.Common
{
    /// <summary>
    /// Represents security error in login process.
    /// </summary>
    [Serializable]
    public class CredentialException : SecurityException
    {
        /// <summary>
        /// Instantiate new instance 
        /// </summary>
        /// <param name="msg">Message that descibe the exception</param>
        public CredentialException(string msg)
            : base(msg)
        {
        }

        /// <summary>
        /// Instantiate new instance
        /// </summary>
        /// <param name="msg">message that describe the exception</param>
        /// <param name="inner">the inner exception</param>
        public CredentialException(string msg, Exception inner)
            : base(msg, inner)
        {
        }
    }

    /// <summary>
    /// Represents security error in login process.
    /// </summary>
    [Serializable]
    public class AuthenticationException : CredentialException
    {
        /// <summary>
        /// Instantiate new instance 
        /// </summary>
        /// <param name="msg">Message that descibe the exception</param>
        public AuthenticationException(string msg)
            : base(msg)
        {
        }

        /// <summary>
        /// Instantiate new instance
        /// </summary>
        /// <param name="msg">message that describe the exception</param>
        /// <param name="inner">the inner exception</param>
        public AuthenticationException(string msg, Exception inner)
            : base(msg, inner)
        {
        }

        /// <summary>
        /// The name the failed sign-in used. Neither constructor sets it, so the code that throws
        /// must fill it in.
        /// </summary>
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// Why the sign-in failed. It stays at the enum's default unless the thrower sets it.
        /// </summary>
        public AuthenticationFailureReason Reason
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Represents security error in login process.
    /// </summary>
    [Serializable]
    public class AuthenticationLockUserException : CredentialException
    {
        /// <summary>
        /// Instantiate new instance 
        /// </summary>
        /// <param name="msg">Message that descibe the exception</param>
        public AuthenticationLockUserException(string msg)
            : base(msg)
        {
        }

        /// <summary>
        /// Instantiate new instance
        /// </summary>
        /// <param name="msg">message that describe the exception</param>
        /// <param name="inner">the inner exception</param>
        public AuthenticationLockUserException(string msg, Exception inner)
            : base(msg, inner)
        {
        }

        /// <summary>
        /// The user the lock applies to. It is set by the thrower, not by the constructors.
        /// </summary>
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// Minutes to wait before another try. Fractions are allowed, e.g. 2.5 means two and a half
        /// minutes.
        /// </summary>
        public double WaitMinutes
        {
            get;
            set;
        }
    }
}
