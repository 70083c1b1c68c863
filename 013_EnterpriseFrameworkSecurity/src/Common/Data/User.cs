/*
 * User actor with login data and helpers that compare and encode passwords through
 * CypherPasswordCreator. Two passwords are compared only after both are in the same form, with
 * whichever side the caller flags being encoded first.
 */
using System;
using System.Globalization;
using EnterpriseFramework.Entity.Projection;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class User : Actor
    {
        [ProjectionMap]
        public string Password { get; set; }

        [ProjectionMap]
        public string Handler { get; set; }

        [ProjectionMap]
        public Guid RegistrationID { get; set; }

        [ProjectionMap]
        public long gnr_Person_Id { get; set; }

        [ProjectionMap]
        public DateTime Password_LastUpdate { get; set; }

        [ProjectionMap]
        public bool ForceChangePassword { get; set; }

        [ProjectionMap]
        public bool IsActive { get; set; }


        public static bool PasswordCompare(bool cypherPass1, string pass1, bool cypherPass2, string pass2)
        {
            if (pass1 == null)
                throw new ArgumentNullException("pass1");

            if (pass2 == null)
                throw new ArgumentNullException("pass2");

            // A true flag means the value is still plain and is encoded here; false means it is
            // used as given.
            string first = (cypherPass1) ? CypherPasswordCreator.CreatePassword(pass1) : pass1;
            string second = (cypherPass2) ? CypherPasswordCreator.CreatePassword(pass2) : pass2;

            // The match ignores case under the invariant culture, so two values that differ only
            // in letter case compare equal.
            return (string.Compare(first, second, true, CultureInfo.InvariantCulture) == 0);
        }
        /// <summary>
        /// compares cypher password assigned to user with normal password
        /// </summary>
        public bool PasswordCompare(string pwd)
        {
            // The stored Password is taken as already encoded and pwd as plain. A null stored
            // Password raises ArgumentNullException for pass1.
            return PasswordCompare(false, Password, true, pwd);
        }

        /// <summary>
        /// returns cypher version of pwd
        /// </summary>
        public string PasswordToCypher(string pwd)
        {
            if (pwd == null)
                throw new ArgumentNullException("Password is null");

            return CypherPasswordCreator.CreatePassword(pwd);
        }
    }
}
