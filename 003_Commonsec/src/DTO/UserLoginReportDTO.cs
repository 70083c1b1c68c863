/*
 * Reports one user's most recent successful and failed logins, with addresses, times, a failure
 * count and a lock value, and derives from Common.DTO's BaseDTO.
 */
using System;
using Common.DTO;

namespace Common.sec.DTO
{
    public class UserLoginReportDTO : BaseDTO
    {
        public UserLoginReportDTO()
        {
            LastUnsuccessLoginTimes = 0;
        }
        public String UserName { get; set; }
        public String LastSuccessLoginIp { get; set; }

        public String LastUnsuccessLoginIp { get; set; }

        /// <summary>
        /// The login times are nullable, so either can be absent, while the failure count starts at
        /// 0.
        /// </summary>
        public DateTime? LastSuccessLoginTime { get; set; }

        public DateTime? LastUnsuccessLoginTime { get; set; }

        public Int32 LastUnsuccessLoginTimes { get; set; }


        /// <summary>
        /// IsLocked is an Int32, not a bool.
        /// </summary>
        public Int32 IsLocked { get; set; }

        #region BaseDTO Members

        public override long Key
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }
}
