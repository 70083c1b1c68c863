/*
 * Client-side office operations that send office and user data to the repository office service.
 * Most methods first pass their arguments to FailNullOrEmptyArgument, run one of the
 * Repository.Instance validators against them through Accept, and map them to DTOs with
 * MapSecurityDataType. The remote call is then made by operation name through ServiceProvider,
 * except for the user-scoped list, which calls a typed channel directly. Results come back as DTOs
 * or containers and are mapped back to domain objects or arrays.
 */
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Client.ServiceProvider;
using EnterpriseFramework.Security.Common.Data;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace EnterpriseFramework.Security.Management
{
    internal class OfficeManagerImpl : ManagerBase, IOfficeManager
    {

        #region IOfficeManager Members


        /// <summary>
        /// Creates a new office
        /// </summary>
        /// <param name="office">Specifies the office to be saved to the repository</param>
        public void Create(EnterpriseFramework.Security.Common.Data.Office office)
        {
            FailNullOrEmptyArgument(office);

            // The creation validator runs against the office before the remote call, so validation
            // always comes before anything is sent to the service.
            office.Accept(Repository.Instance.CreationValidator);

            // The operation is named by string, so "Create" has to match the service operation,
            // and the office travels as a mapped DTO.
            ServiceProvider.AnonymousCall<IRepositoryOfficeService>("Create", MapSecurityDataType.Map(office));
        }

        #region Delete
        /// <summary>
        /// Deletes the given offices
        /// </summary>
        /// <param name="offices">Specifies the offices to be deleted from the repository</param>
        public void Delete(params EnterpriseFramework.Security.Common.Data.Office[] offices)
        {
            FailNullOrEmptyArgument(offices);

            // Every office is checked with the read validator before the single call, and the
            // whole array is then sent as one container.
            foreach (var office in offices)
                office.Accept(Repository.Instance.ReadValidator);


            ServiceProvider.AnonymousCall<IRepositoryOfficeService>("Delete", MapSecurityDataType.GetContainerFromArray(offices));
        }
        #endregion



        #region Update
        /// <summary>
        /// Updates the office in the repository
        /// </summary>
        /// <param name="officeId">Specifies the office with updated properties</param>
        public void Update(EnterpriseFramework.Security.Common.Data.Office officeId)
        {
            FailNullOrEmptyArgument(officeId);

            // The update validator runs before the mapped office is sent.
            officeId.Accept(Repository.Instance.UpdateValidator);

            ServiceProvider.AnonymousCall<IRepositoryOfficeService>("Update", MapSecurityDataType.Map(officeId));
        }
        #endregion



        #region Read
        /// <summary>
        /// Returns nothing; the passed office is filled in place with the stored values, so the
        /// caller's own reference shows the result.
        /// </summary>
        public void Read(EnterpriseFramework.Security.Common.Data.Office officeId)
        {
            FailNullOrEmptyArgument(officeId);
            officeId.Accept(Repository.Instance.ReadValidator);

            // The argument is mapped to a DTO, sent to "Read", and the returned DTO is mapped back
            // before its fields are copied.
            var read = MapSecurityDataType.Map(ServiceProvider.AnonymousCallWithResult<IRepositoryOfficeService,
                OfficeDTO>("Read", MapSecurityDataType.Map(officeId)));
            // Only these five properties are copied onto the argument; any other property keeps
            // the value the caller set.
            officeId.OfficeID = read.OfficeID;
            officeId.Name = read.Name;
            officeId.OfficeRef = read.OfficeRef;
            officeId.IsActive = read.IsActive;
            officeId.IsMain = read.IsMain;
        }
        #endregion
        #endregion



        #region List
        /// <summary>
        /// Returns an array of offices
        /// </summary>
        /// <param name="FilterInactiveOffices">Specifies whether only active offices are returned</param>
        /// <returns>The array of offices</returns>
        public EnterpriseFramework.Security.Common.Data.Office[] GetList(bool FilterInactiveOffices)
        {
            // "1=1" places no restriction, so every office is returned; when FilterInactiveOffices
            // is true it is replaced by the IsActive test.
            string condition = "1=1";

            if (FilterInactiveOffices)
                condition = "it.IsActive = True";

            return MapSecurityDataType.GetArrayFromContainer(
                ServiceProvider.AnonymousCallWithResult<IRepositoryOfficeService, OfficeContainer>(
                "GetOfficeList",
                condition)
            );
        }
        #endregion

        /// <summary>
        /// Returns an array of offices for the given user
        /// </summary>
        /// <param name="userId">Specifies the user</param>
        /// <returns>The array of offices for the given user</returns>
        public EnterpriseFramework.Security.Common.Data.Office[] GetList(EnterpriseFramework.Security.Common.Data.User userId, bool FilterInactiveOffices)
        {
            string condition = "1=1";

            if (FilterInactiveOffices)
                condition = "it.IsActive = True";


            // The typed GetOfficeListByUser method is called on a channel; the using block
            // disposes the channel after the returned container is mapped to an array.
            using (var channel = WcfUtils.ClientUtils.ChannelProvider.CreateChannel<IRepositoryOfficeService>(""))
                return MapSecurityDataType.GetArrayFromContainer(
                    channel.GetOfficeListByUser(condition, MapSecurityDataType.Map(userId), null)
                );
        }


        /// <summary>
        /// Manage
        /// </summary>
        /// <param name="office">Office instance</param>
        /// <param name="users">User array</param>
        /// <param name="action">Action</param>
        public void Manage(ManagerAction action, EnterpriseFramework.Security.Common.Data.Office office, params EnterpriseFramework.Security.Common.Data.User[] users)
        {
            // Assign sends true and any other ManagerAction value sends false; both branches call
            // the same operation with the same mapped office and user container.
            if (action == ManagerAction.Assign)
                ServiceProvider.AnonymousCall<IRepositoryOfficeService>("ManageOfficeWithUsers", true,
                    MapSecurityDataType.Map(office), MapSecurityDataType.GetContainerFromArray(users));
            else
                ServiceProvider.AnonymousCall<IRepositoryOfficeService>("ManageOfficeWithUsers", false,
                   MapSecurityDataType.Map(office), MapSecurityDataType.GetContainerFromArray(users));
        }





        public void Manage(ManagerAction action, EnterpriseFramework.Security.Common.Data.User user, params EnterpriseFramework.Security.Common.Data.Office[] offices)
        {
            // Same pattern as the office-with-users overload, but the user is mapped singly and
            // the offices go as a container to "ManageUserWithOffices".
            if (action == ManagerAction.Assign)
                ServiceProvider.AnonymousCall<IRepositoryOfficeService>("ManageUserWithOffices", true,
                    MapSecurityDataType.Map(user), MapSecurityDataType.GetContainerFromArray(offices));
            else
                ServiceProvider.AnonymousCall<IRepositoryOfficeService>("ManageUserWithOffices", false,
                   MapSecurityDataType.Map(user), MapSecurityDataType.GetContainerFromArray(offices));
        }



        public EnterpriseFramework.Security.Common.Data.User[] GetUserListByOffice(EnterpriseFramework.Security.Common.Data.Office _office)
        {
            FailNullOrEmptyArgument(_office);
            // The office passes the read validator before its users are requested, and the
            // returned UserContainer is mapped to an array.
            _office.Accept(Repository.Instance.ReadValidator);

            return MapSecurityDataType.GetArrayFromContainer(ServiceProvider.AnonymousCallWithResult<IRepositoryOfficeService, UserContainer>(
                "GetUserListByOffice",
                MapSecurityDataType.Map(_office)));
        }
    }
}
