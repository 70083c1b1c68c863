/*
 * WCF contract for offices: create, delete through a container, update, read, and list by a
 * condition string. It can also list the offices of a user, list the users of an office, and link
 * users and offices in either direction. Create, Delete, Update and both Manage operations allow
 * transaction flow, while reads and lists do not. Create returns nothing, unlike the Create of
 * most services here, which return an id.
 */
using System;
using System.ServiceModel;
using Common.sec.DTO;
using WcfUtils;



namespace Common.sec
{

        [ServiceContract(Namespace = "http://www.enterpriseframework.org/samples/2008/01")]
        public interface IRepositoryOfficeService : Common.IService2, IDisposable
        {
            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            void Create(OfficeDTO officeDTO, ServiceContext context);

            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            void Delete(Common.sec.DTO.OfficeContainer container, ServiceContext context);

            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            void Update(OfficeDTO officeDTO, ServiceContext context);

            [OperationContract]
            OfficeDTO Read(OfficeDTO officeDTO, ServiceContext context);

            [OperationContract]
            OfficeContainer GetOfficeList(string condition, ServiceContext context);

            /// <summary>
            /// Takes both the condition string and the user, so results are narrowed by the two
            /// together.
            /// </summary>
            [OperationContract]
            OfficeContainer GetOfficeListByUser(string condition, UserDTO userDTO, ServiceContext context);

            [OperationContract]
            UserContainer GetUserListByOffice(OfficeDTO officeDTO, ServiceContext context);

            /// <summary>
            /// Users are passed in an ActorContainer, while the mirror operation below passes
            /// offices in an OfficeContainer.
            /// </summary>
            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            void ManageOfficeWithUsers(bool IsAssign, OfficeDTO officeDTO, ActorContainer container, ServiceContext context);

            [OperationContract]
            [TransactionFlow(TransactionFlowOption.Allowed)]
            void ManageUserWithOffices(bool IsAssign, UserDTO userDTO, OfficeContainer container, ServiceContext context);


        }
 
}
