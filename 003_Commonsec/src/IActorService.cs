/*
 * WCF service contract for actors, that is users and groups. It covers creating, reading, updating
 * and deleting actors, listing users and groups, linking users to groups, password history, and
 * tracking and reporting logins. Every operation takes a ServiceContext as its last parameter, and
 * the interface also inherits Common.IService2 and IDisposable. The operations that change data,
 * plus GetUserList, allow transaction flow, so they can join a caller's transaction. Reads,
 * reports, CanLogin, LogoutReport and Ping do not allow transaction flow. Create and Update
 * declare FaultMessage as a typed fault, and Read declares ActorNotFoundException.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;
using EnterpriseFramework.Security.Common.Data;

namespace Common.sec
{
    /// <summary>
    /// The contract namespace goes into the message and action names, so clients and the service
    /// must use the same value to match operations.
    /// </summary>
    [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
        public interface IActorService : Common.IService2, IDisposable
        {
            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            [FaultContract(typeof(FaultMessage))]
            Guid Create(ActorDTO actorDTO, ServiceContext context);

            /// <summary>
            /// Delete takes a container, so several actors can be removed in one call; unlike
            /// Create and Update, it declares no fault contract.
            /// </summary>
            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            void Delete(Common.sec.DTO.ActorContainer container, ServiceContext context);

            /// <summary>
            /// A missing actor can reach the client as a typed ActorNotFoundException fault rather
            /// than a generic one.
            /// </summary>
            [OperationContract]
            [FaultContract(typeof(Common.sec.Exceptions.ActorNotFoundException))]
            ActorDTO Read(ActorDTO actorDTO, ServiceContext context);

            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            [FaultContract(typeof(FaultMessage))]
            void Update(ActorDTO actorDTO, string[] properties, ServiceContext context);

            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            UserContainer GetUserList(string condition, ServiceContext context);

            [OperationContract]
            GroupContainer GetGroupList(string condition, ServiceContext context);

            [OperationContract]
            UserContainer ListUsersInGroup(GroupDTO groupDTO, ServiceContext context);

            [OperationContract]
            GroupContainer ListGroupsByUser(UserDTO user, ServiceContext context);

            /// <summary>
            /// ManageGroupWithUsers and ManageUserWithGroups mirror each other. One fixes a group
            /// and passes the users in an ActorContainer, and the other fixes a user and passes the
            /// groups. Both take the same IsAssign flag.
            /// </summary>
            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            void ManageGroupWithUsers(bool IsAssign, GroupDTO groupDTO, ActorContainer userContainer, ServiceContext context);

            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            void ManageUserWithGroups(bool IsAssign, UserDTO userDTO, ActorContainer groupContainer, ServiceContext context);
        
            /// <summary>
            /// Takes the user id first and the password second, which is the reverse of
            /// AddPasswordHistory's order. Swapped arguments of the same types would not compile,
            /// because Guid and string differ.
            /// </summary>
            [OperationContract]
            bool IsPasswordItratedBefore(Guid userId, string password, ServiceContext context);

            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            bool AddPasswordHistory(string password, Guid userId, ServiceContext context);

            /// <summary>
            /// SuccessLogin and UnsuccessLogin take the same user name and IP address pair, and
            /// both allow transaction flow.
            /// </summary>
            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            bool SuccessLogin(string userName, string IPAddr, ServiceContext context);

            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            bool UnsuccessLogin(string userName, string IPAddr,ServiceContext context);

            [OperationContract]
            UserLoginReportDTO GetLoginReport(string userName, ServiceContext context);

            /// <summary>
            /// Returns a double rather than a bool, so callers get a numeric result instead of a
            /// yes or no.
            /// </summary>
            [OperationContract]
            double CanLogin(string userName, ServiceContext context);

            /// <summary>
            /// Takes the repository User type rather than UserDTO. It returns a plain List of
            /// PolicyDTO instead of a container.
            /// </summary>
            [OperationContract]
            System.Collections.Generic.List<PolicyDTO> GetPolicyList(User user, string ipAddre, ServiceContext context);

            /// <summary>
            /// Returns repository entities of type sec_UserLoginReport directly rather than DTOs,
            /// so that entity type travels over the wire.
            /// </summary>
            [OperationContract]
            System.Collections.Generic.List<Common.sec.SecurityRepository.sec_UserLoginReport> GetAllUsersReports(ServiceContext context);

            [OperationContract]
            System.Collections.Generic.List<LoginHistory> GetUserSecurityLoginHistory(string userName, ServiceContext context);

            /// <summary>
            /// Unlike SuccessLogin and UnsuccessLogin, this login-related call does not allow
            /// transaction flow.
            /// </summary>
            [OperationContract]
            bool LogoutReport(string username, string addr, ServiceContext context);

            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            bool UnlockUser(string userName, ServiceContext context);


            [OperationContract]
            void Ping(ServiceContext context);

        }

    
}
