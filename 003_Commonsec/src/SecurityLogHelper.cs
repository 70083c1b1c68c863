/*
 * Copies security log DTOs field by field into entity objects and stores them through a
 * short-lived SecurityRepositoryContainer. The single-item overloads save one row per context. The
 * list overloads add every item to one context and call SaveChanges once, so a failure there
 * stores none of the batch. Each context is disposed when its using block ends.
 */
using System;
using System.Collections.Generic;
using Common.sec.SecurityRepository;

namespace Common.sec
{
    public class SecurityLogHelper
    {
        public static void LogSecurityPermission(sec_PermissionLogDTO permission)
        {
            // All eight DTO fields are copied, including sec_PermissionLogId; the list overload
            // repeats the same mapping, so a new field must be added in both places.
            sec_PermissionLog newPermissionLog = new sec_PermissionLog
                {
                    PermissionOperator_UserName = permission.PermissionOperator_UserName,
                    PermissionUser_UserName = permission.PermissionUser_UserName,
                    sec_PermissionLog_Address = permission.sec_PermissionLog_Address,
                    sec_PermissionLog_DateTime = permission.sec_PermissionLog_DateTime,
                    sec_PermissionLog_GrantName = permission.sec_PermissionLog_GrantName,
                    sec_PermissionLog_ResourceName = permission.sec_PermissionLog_ResourceName,
                    sec_PermissionLog_ResourceType = permission.sec_PermissionLog_ResourceType,
                    sec_PermissionLogId = permission.sec_PermissionLogId
                };
            using (SecurityRepositoryContainer repository = new SecurityRepositoryContainer())
            {
                repository.AddTosec_PermissionLog(newPermissionLog);
                // AddTosec_PermissionLog only marks the entity as added; nothing reaches the
                // database until SaveChanges.
                repository.SaveChanges();
            }
        }

        /// <summary>
        /// An empty list opens a context and saves nothing; a null list throws
        /// NullReferenceException at the foreach.
        /// </summary>
        public static void LogSecurityPermission(List<sec_PermissionLogDTO> permissions)
        {
            using (SecurityRepositoryContainer repository = new SecurityRepositoryContainer())
            {
                foreach (sec_PermissionLogDTO permission in permissions)
                {
                    sec_PermissionLog newPermissionLog = new sec_PermissionLog
                    {
                        PermissionOperator_UserName = permission.PermissionOperator_UserName,
                        PermissionUser_UserName = permission.PermissionUser_UserName,
                        sec_PermissionLog_Address = permission.sec_PermissionLog_Address,
                        sec_PermissionLog_DateTime = permission.sec_PermissionLog_DateTime,
                        sec_PermissionLog_GrantName = permission.sec_PermissionLog_GrantName,
                        sec_PermissionLog_ResourceName = permission.sec_PermissionLog_ResourceName,
                        sec_PermissionLog_ResourceType = permission.sec_PermissionLog_ResourceType,
                        sec_PermissionLogId = permission.sec_PermissionLogId
                    };
                    repository.AddTosec_PermissionLog(newPermissionLog);
                }
                // One SaveChanges after the loop commits the whole batch together; for example,
                // three DTOs become three inserts in a single call.
                repository.SaveChanges();
            }
        }

        public static void LogSecurityUser(sec_UserLogDTO userLog)
        {
            // Maps all seven user-log fields, including the id; keep this mapping in step with the
            // list overload below.
            sec_UserLog newUserLog = new sec_UserLog
            {
                sec_UserLog_OperatorUserName = userLog.sec_UserLog_OperatorUserName,
                sec_UserLog_UserName = userLog.sec_UserLog_UserName,
                sec_UserLog_Address = userLog.sec_UserLog_Address,
                sec_UserLog_DateTime = userLog.sec_UserLog_DateTime,
                sec_UserLog_Id = userLog.sec_UserLog_Id,
                sec_UserLog_MemberType = userLog.sec_UserLog_MemberType,
                sec_UserLog_Operation = userLog.sec_UserLog_Operation
            };
            using (SecurityRepositoryContainer repository = new SecurityRepositoryContainer())
            {
                repository.AddTosec_UserLog(newUserLog);
                repository.SaveChanges();
            }
        }

        /// <summary>
        /// Uses the same batching as the permission overload: every entry is added to one context
        /// and saved once, and a null list throws at the foreach.
        /// </summary>
        public static void LogSecurityUser(List<sec_UserLogDTO> userLogs)
        {
            using (SecurityRepositoryContainer repository = new SecurityRepositoryContainer())
            {
                foreach (sec_UserLogDTO userLog in userLogs)
                {
                    sec_UserLog newUserLog = new sec_UserLog
                    {
                        sec_UserLog_OperatorUserName = userLog.sec_UserLog_OperatorUserName,
                        sec_UserLog_UserName = userLog.sec_UserLog_UserName,
                        sec_UserLog_Address = userLog.sec_UserLog_Address,
                        sec_UserLog_DateTime = userLog.sec_UserLog_DateTime,
                        sec_UserLog_Id = userLog.sec_UserLog_Id,
                        sec_UserLog_MemberType = userLog.sec_UserLog_MemberType,
                        sec_UserLog_Operation = userLog.sec_UserLog_Operation
                    };
                    repository.AddTosec_UserLog(newUserLog);
                }
                // If SaveChanges fails, the exception propagates and the using block still
                // disposes the context.
                repository.SaveChanges();
            }
        }


    }

    /// <summary>
    /// Plain transfer shape for one permission change; LogSecurityPermission copies each property
    /// onto the sec_PermissionLog entity property with the same name.
    /// </summary>
    public class sec_PermissionLogDTO
    {
        public long sec_PermissionLogId { get; set; }
        public string PermissionOperator_UserName { get; set; }
        /// <summary>
        /// Left unset, this is DateTime.MinValue, and that value is copied to the entity unchanged.
        /// </summary>
        public DateTime sec_PermissionLog_DateTime { get; set; }
        public string PermissionUser_UserName { get; set; }
        public string sec_PermissionLog_Address { get; set; }
        public string sec_PermissionLog_ResourceName { get; set; }
        public string sec_PermissionLog_ResourceType { get; set; }
        public string sec_PermissionLog_GrantName { get; set; }

    }

    /// <summary>
    /// Plain transfer shape for one user-log entry, copied one-to-one onto sec_UserLog by
    /// LogSecurityUser.
    /// </summary>
    public class sec_UserLogDTO
    {
        public long sec_UserLog_Id { get; set; }
        public string sec_UserLog_OperatorUserName { get; set; }
        public string sec_UserLog_UserName { get; set; }
        public string sec_UserLog_MemberType { get; set; }
        public DateTime sec_UserLog_DateTime { get; set; }
        public string sec_UserLog_Address { get; set; }
        public string sec_UserLog_Operation { get; set; }
    }


}
