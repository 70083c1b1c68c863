/*
 * Client-side management of users and groups, which are the only Actor kinds accepted. Each method
 * validates its arguments through FailNullOrEmptyArgument and a Repository.Instance validator,
 * maps the actors to DTOs with MapSecurityDataType, and calls IActorService. Most calls go through
 * ServiceProvider by operation name; Read and the groups-of-user list call typed methods on a
 * channel. Create writes the service-assigned ID back onto the actor, while Read returns a new
 * mapped actor instead of filling the argument.
 */
using EnterpriseFramework.Client.ServiceProvider;
using EnterpriseFramework.Security.Common.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace EnterpriseFramework.Security.Management
{
    internal class UserGroupManagerImpl : ManagerBase, IUserGroupManager
    {


        #region IUserGroupManager Members

        public void Create(Actor actor)
        {
            FailNullOrEmptyArgument(actor);

            // Name defaults to QualifiedName before validation, so the creation validator sees a
            // filled name.
            if (actor.Name == null)
                actor.Name = actor.QualifiedName;

            actor.Accept(Repository.Instance.CreationValidator);

            // An empty Guid is replaced locally first; the ID returned by the service below then
            // overwrites it, so the caller's actor ends up with the stored ID.
            if (actor.ID == Guid.Empty)
                actor.ID = Guid.NewGuid();

            if (actor is User || actor is Group)
            {
                actor.ID = ServiceProvider.AnonymousCallWithResult<IActorService, Guid>
                    ("Create", MapSecurityDataType.Map(actor));
            }
            else
                throw new Exception("Actor must be a group or user");
        }

        #region Delete
        public void Delete(params Actor[] actors)
        {
            FailNullOrEmptyArgument(actors);

            // Every actor is validated and type-checked before the call, so a single invalid
            // element throws before anything is sent for deletion.
            foreach (Actor item in actors)
            {
                item.Accept(Repository.Instance.DeleteValidator);

                if (!(item is User || item is Group))
                    throw new Exception("ActorId must be a group or user");
            }

            ServiceProvider.AnonymousCall<IActorService>("Delete",
                    new object[] { MapSecurityDataType.GetContainerFromArray(actors) });
        }
        #endregion



        #region Read
        public Actor Read(Actor actorId)
        {
            FailNullOrEmptyArgument(actorId);
            actorId.Accept(Repository.Instance.ReadValidator);


            // The result is a new Actor mapped from the returned DTO; the argument itself is left
            // unchanged.
            if (actorId is User || actorId is Group)
            {
                using (var channel = WcfUtils.ClientUtils.ChannelProvider.CreateChannel<IActorService>(""))
                {
                    return MapSecurityDataType.Map(channel.Read(MapSecurityDataType.Map(actorId), null));
                }
            }
            else
                throw new Exception("ActorId must be a group or user");
        }
        #endregion


        #region Update


        public void Update(Actor actor, params string[] properties)
        {
            // Both the actor and the property list are passed to FailNullOrEmptyArgument.
            FailNullOrEmptyArgument(actor, properties);
            actor.Accept(Repository.Instance.UpdateValidator);

            if (actor is User || actor is Group)
            {
				global::Common.sec.DTO.ActorDTO actorDTO = MapSecurityDataType.Map(actor);
				// The property names are forwarded to the "Update" operation along with the DTO.
				ServiceProvider.AnonymousCallWithParams<IActorService>("Update", actorDTO, properties);
            }
            else
                throw new Exception("ActorId must be a group or user");
        }
        #endregion
        #endregion


        /// <summary>
        /// Return user list
        /// </summary>
        public User[] GetUserList(string condition = "")
        {
            // The condition is passed to the service unchanged; with the default empty string, no
            // condition text is sent.
            return MapSecurityDataType.GetArrayFromContainer(
                ServiceProvider.AnonymousCallWithResult<IActorService, UserContainer>("GetUserList", condition)
            );
        }

        /// <summary>
        /// Return user list by Active Status
        /// </summary>
        public User[] GetUserList(bool IsActive)
        {
            // bool.ToString gives "True" or "False", so the condition becomes "it.IsActive = True"
            // or "it.IsActive = False".
            string condition = "it.IsActive = " + IsActive.ToString();
            return MapSecurityDataType.GetArrayFromContainer(
                ServiceProvider.AnonymousCallWithResult<IActorService, UserContainer>("GetUserList", condition)
            );
        }

        /// <summary>
        /// Return group list
        /// </summary>
        public Group[] GetGroupList()
        {
            return MapSecurityDataType.GetArrayFromContainer(
                ServiceProvider.AnonymousCallWithResult<IActorService, GroupContainer>("GetGroupList", string.Empty)
            );
        }

        /// <summary>
        /// Returns list of users belonging to the given group
        /// </summary>
        /// <param name="group">Specifies the group</param>
        /// <returns>An array of users belonging to the given group</returns>
        public User[] List(Group group)
        {
            FailNullOrEmptyArgument(group);
            group.Accept(Repository.Instance.ReadValidator);

            List<global::Common.sec.DTO.UserDTO> userDTOLst = ServiceProvider.AnonymousCallWithResult<IActorService, UserContainer>
                ("ListUsersInGroup", MapSecurityDataType.Map(group)).UserDTOLst;

            // Each UserDTO is mapped one by one; an empty container gives an empty array.
            User[] userArray = new User[userDTOLst.Count];
            for (int i = 0; i < userDTOLst.Count; i++)
            {
                userArray[i] = MapSecurityDataType.Map(userDTOLst[i]);
            }

            return userArray.ToArray();
        }


        /// <summary>
        ///  Returns the list of groups to which the given user belongs.
        /// </summary>
        /// <param name="user">Specifies the user </param>
        /// <returns>an array of groups</returns>
        public Group[] List(User user)
        {
            FailNullOrEmptyArgument(user);
            user.Accept(Repository.Instance.ReadValidator);
            // The typed ListGroupsByUser method is called on a channel that is disposed once the
            // result is mapped.
            using (var channel = WcfUtils.ClientUtils.ChannelProvider.CreateChannel<IActorService>(""))
            {
                return MapSecurityDataType.GetArrayFromContainer(
                    channel.ListGroupsByUser(MapSecurityDataType.Map(user), null));
            }
        }

        /// <summary>
        /// Manage
        /// </summary>
        /// <param name="group">Group instance</param>
        /// <param name="users">User array</param>
        /// <param name="action">Action</param>
        public void Manage(ManagerAction action, Group group, params User[] users)
        {
            // The group and every user pass the read validator before the single membership call.
            FailNullOrEmptyArgument(group, users);

            (group as Actor).Accept(Repository.Instance.ReadValidator);
            foreach (User user in users)
                (user as Actor).Accept(Repository.Instance.ReadValidator);

            // Assign sends true and any other action sends false to the same operation.
            if (action == ManagerAction.Assign)
                ServiceProvider.AnonymousCall<IActorService>("ManageGroupWithUsers", true,
                    MapSecurityDataType.Map(group), MapSecurityDataType.GetContainerFromArray(users));
            else
                ServiceProvider.AnonymousCall<IActorService>("ManageGroupWithUsers", false,
                   MapSecurityDataType.Map(group), MapSecurityDataType.GetContainerFromArray(users));
        }



        public void Manage(ManagerAction action, User user, params Group[] groups)
        {
            // As in the group-with-users overload, the user and each group are validated before
            // "ManageUserWithGroups" is called with the assign flag.
            FailNullOrEmptyArgument(groups, user);
            (user as Actor).Accept(Repository.Instance.ReadValidator);
            foreach (Group item in groups)
                (item as Actor).Accept(Repository.Instance.ReadValidator);

            if (action == ManagerAction.Assign)
                ServiceProvider.AnonymousCall<IActorService>("ManageUserWithGroups", true,
                    MapSecurityDataType.Map(user), MapSecurityDataType.GetContainerFromArray(groups));
            else
                ServiceProvider.AnonymousCall<IActorService>("ManageUserWithGroups", false,
                   MapSecurityDataType.Map(user), MapSecurityDataType.GetContainerFromArray(groups));
        }

    }
}
