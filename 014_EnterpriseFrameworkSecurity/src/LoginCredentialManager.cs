/*
 * Builds, installs and ends the current login credential. Every login path goes through
 * CreateCredential, which asks the actor service whether the user is locked and reads the user,
 * role hierarchy and offices from the repository. The password paths then compare the password and
 * report failures, and most of them log out any earlier login, announce the user to chat,
 * optionally make the credential current and set the user in PermissionCache. Logout reverses this
 * for the current login. The class also caches all users with hash-derived long IDs and relays
 * chat callbacks to the ChatClient hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Web;

using EnterpriseFramework.Entity.Common.Base;
using EnterpriseFramework.Security.Common;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.Login;
using EnterpriseFramework.Security.Management;
using EnterpriseFramework.Client.ServiceProvider;
using Common.sec;
using Common.sec.DTO;
using Chatter;
using Common.sec.Exceptions;

namespace EnterpriseFramework.Security
{
    public static class LoginCredentialManager
    {
        /// <summary>
        /// A single shared serializer exposed through StreamManager; the serializer class has no
        /// fields, so sharing it needs no setup.
        /// </summary>
        private static LoginCredentialSerializer _serializer = new LoginCredentialSerializer();
        public static LoginCredentialSerializer StreamManager
        {
            get { return LoginCredentialManager._serializer; }
        }
        /// <summary>
        /// Optional receiver for chat callbacks; while it is null, incoming messages and enter or
        /// leave notices are dropped, though a forced leave still logs out.
        /// </summary>
        public static global::Common.sec.IChatClient ChatClient { get; set; }
        
        /// <summary>
        /// Shared by wrong-password and user-not-found failures, so callers must read Reason to
        /// tell them apart.
        /// </summary>
        private const string AUTHENTCATION_EXCEPTION_MESSAGE = "Invalid User Name or Password!";

        public static LoginCredential CreateWindowsLogin(bool setCurrent)
        {
            return CreateWindowsLogin(setCurrent, false);
        }

        /// <summary>
        /// Builds a credential from an identity that Windows or ASP.NET has already authenticated;
        /// no password is checked here. The web user is used only when an HTTP context with a
        /// session exists. Otherwise the thread principal is used, and after the policy call it
        /// defaults to the Windows identity when none was set.
        /// </summary>
        public static LoginCredential CreateWindowsLogin(bool setCurrent, bool anonymous)
        {
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);

            IIdentity currentUser;
            if (HttpContext.Current != null && HttpContext.Current.Session != null)
            {
                currentUser = HttpContext.Current.User.Identity;
            }
            else
            {
                currentUser = Thread.CurrentPrincipal.Identity;
            }

            // An anonymous identity stops here, reported as UserNotFound with no user name.
            if (!currentUser.IsAuthenticated) throw new AuthenticationException("The user is not autheticated by a DC yet.") { UserName = null, Reason = AuthenticationFailureReason.UserNotFound };

            // Goes through the same lock check and repository lookups as the password logins, so a
            // locked Windows user also gets AuthenticationLockUserException.
            var login = CreateCredential(currentUser.AuthenticationType, currentUser.Name);

            OnlineHelper.Online(currentUser.Name);

            if (setCurrent) LoginCredential.AddContext(login, anonymous);

            return login;
        }

        public static void ClearLoginRole(ILoginCredential login)
        {
            SetLoginRole(login, Guid.Empty);
        }
        public static void ClearLoginRole()
        {
            ClearLoginRole(LoginCredential.CurrentLogin);
        }
        /// <summary>
        /// Guid.Empty always passes and clears the selection. Any other role must appear in the
        /// login's RoleHierarchy, which CreateCredential filled from the user's groups and their
        /// hierarchies.
        /// </summary>
        public static void SetLoginRole(ILoginCredential login, Guid roleId)
        {
            if (roleId != Guid.Empty)
            {
                if (!login.RoleHierarchy.Contains(roleId)) throw new CredentialException("The selected role must be as the login hierarchy list. Could not set the login role to: " + roleId);
            }
            (login as LoginCredential).SelectedRole = roleId;
        }

        public static void SetLoginRole(Guid roleId)
        {
            SetLoginRole(LoginCredential.CurrentLogin, roleId);
        }
        #region Offices

        /// <summary>
        /// Queries the repository on every read for the current login's user. This differs from
        /// login.Offices, which is filled once when the credential is built.
        /// </summary>
        public static Office[] Offices
        {
            get
            {
                User user = new User { ID = LoginCredential.CurrentLogin.User.ID, QualifiedName = LoginCredential.CurrentLogin.User.QualifiedName };
                return Repository.Instance.Office.GetList(user, true);
            }
        }
        #endregion      

        #region Creating LoginCredential and call proxy

        public static CredentialContainer CreateEnterpriseFrameworkLoginWithPolicy(string userName, string password, bool setCurrent)
        {
            return CreateEnterpriseFrameworkLoginWithPolicy(userName, password, setCurrent, false);
        }

        /// <summary>
        /// Follows the same flow as CreateEnterpriseFrameworkLogin, but after the password check it
        /// fetches the policy list for the user and IP and stores it in the returned container. The
        /// login proceeds only when the MultiSessionLogin policy's Result is exactly "allow". Any
        /// other result throws a plain Exception carrying the policy's Message, before any earlier
        /// login is logged out.
        /// </summary>
        public static CredentialContainer CreateEnterpriseFrameworkLoginWithPolicy(string userName, string password, bool setCurrent, bool anonymous)
        {
            var ip = SecurityLoginLog.GetIP();

            var credentialContainer = new CredentialContainer();
            // Switches the AppDomain so threads get no default Windows principal; the identity for
            // this login comes from the credential instead.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.NoPrincipal);

            var login = CreateCredential("EnterpriseFramework", userName);
            login.UserIP = ip;

            // CreateCredential has already passed the lock check and loaded the user. A failed
            // compare is reported to the actor service as unsuccessful before the exception is
            // thrown.
            if (!login.User.PasswordCompare(password))
            {
                SecurityLoginLog.unSuccessLogin(userName, SecurityLoginLog.GetIP());
                throw new AuthenticationException(AUTHENTCATION_EXCEPTION_MESSAGE)
                {
                    UserName = userName,
                    Reason = AuthenticationFailureReason.WrongPassword
                };
            }

            var policyList = GetPolicyList(login.User, SecurityLoginLog.GetIP());
            credentialContainer.CredentialPolicyList = policyList;

            var policy = policyList.Where(it => it.PolicyName == "MultiSessionLogin").FirstOrDefault();
            if (policy.Result == "allow")
            {
                SecurityLoginLog.successLogin(userName, ip);
            }
            else
            {
                throw new Exception(policy.Message);
            }

            // Ends any earlier current login (chat offline, logout report, cleared context and
            // permission cache) before the new one is announced and installed.
            Logout();
            OnlineHelper.Online(userName);
            
            if (setCurrent)
            {
                LoginCredential.AddContext(login, anonymous);
            }

            // Done even when setCurrent is false, so the permission cache follows the newest login
            // rather than the current context.
            PermissionCache.Instance.SetUser(login.User);

            credentialContainer.LoginCredential = login;

            return credentialContainer;
        }

        private static List<global::Common.sec.DTO.PolicyDTO> GetPolicyList(User user, string ip)
        {
            var result = ServiceProvider.AnonymousCallWithResult<IActorService, List<global::Common.sec.DTO.PolicyDTO>>
                ("GetPolicyList", user, ip);
            return result;
        }

        /// <summary>
        /// Central credential builder used by every login path. CanLogin returns the minutes the
        /// user must still wait; only 0 lets the build proceed, and a failed service call also
        /// yields 0. For example, a result of 7.4 is rounded to 7 and thrown as
        /// AuthenticationLockUserException with WaitMinutes 7.
        /// </summary>
        private static LoginCredential CreateCredential(string authType, string name)
        {
            var increaseTime = SecurityLoginLog.CanLogin(name);
            if (increaseTime == 0)
            {

                var login = new LoginCredential(authType, name);
                try
                {
                    login.User = new User { QualifiedName = name };
                    // Replaces the placeholder, which holds only the qualified name, with the
                    // repository's user. An unknown user surfaces as a FaultException of
                    // ActorNotFoundException, which is mapped below.
                    login.User = Repository.Instance.UserGroupDirectory.Read(login.User) as User;

                    // When the read yields an empty ID, the roles, offices and SecurityUser are
                    // left unset and the credential is returned as it is.
                    if (login.User.ID != Guid.Empty)
                    {
                        #region Calulate all role ids
                        // A fresh User carrying only ID and QualifiedName is used as the query key
                        // for groups, role hierarchy and offices.
                        User user = new User { ID = login.User.ID, QualifiedName = login.User.QualifiedName };

                        // Collects each group's ID, each group's role hierarchy and the user's own
                        // hierarchy. Distinct then removes duplicates, such as a role reached
                        // through two groups, and keeps first-seen order.
                        List<Guid> groupIDs = new List<Guid>();
                        var groups = Repository.Instance.UserGroupDirectory.List(user);
                        foreach (var group in groups)
                        {
                            groupIDs.Add(group.ID);
                            groupIDs.AddRange(Repository.Instance.Applications.Scopes.Roles.ListHierarchy(group));
                        }

                        groupIDs.AddRange(Repository.Instance.Applications.Scopes.Roles.ListHierarchy(user));
                        login.RoleHierarchy = groupIDs.Distinct().ToArray();
                        #endregion

                        // The long ID is the Guid's 32-bit hash code parsed back from its decimal
                        // text, so it always lies in the int range. The Users cache derives
                        // ID_Long the same way, which keeps GetUser(long) consistent with this
                        // value.
                        var id_long = long.Parse(login.User.ID.GetHashCode().ToString());
                        var securityUser = new SecurityUser()
                        {
                            Description = login.User.Description,
                            ID_Guid = login.User.ID,
                            ID_Long = id_long,
                            Name = login.User.Name,
                            QualifiedName = login.User.QualifiedName
                        };
                        login.Offices = Repository.Instance.Office.GetList(user, true);
                        // A user with no offices cannot log in; this InvalidOperationException is
                        // logged and rethrown by the general catch below.
                        if (!login.Offices.Any()) throw new InvalidOperationException(string.Format("there is not defined any Office for user:{0}", user.Name));
                        // Prefers the office flagged IsMain and falls back to the first office in
                        // repository order.
                        Office office = login.Offices.FirstOrDefault(f => f.IsMain);

                        if (office == null)
                        {
                            office = login.Offices.First();
                        }

                        login.SetCurrentOffice(office.OfficeID);
                        login.SecurityUser = securityUser;

                    }
                }
                catch (System.ServiceModel.FaultException<ActorNotFoundException> fae)
                {
                    // Only the not-found fault becomes an AuthenticationException; every other
                    // error, including the no-office case, is logged and rethrown unchanged.
                    global::Common.LogHandler.Error(fae);
                    throw new AuthenticationException(AUTHENTCATION_EXCEPTION_MESSAGE)
                    {
                        UserName = name,
                        Reason = AuthenticationFailureReason.UserNotFound
                    };
                }
                catch (Exception ex)
                {
                    global::Common.LogHandler.Error(ex);
                    throw;
                }
                return login;
            }

            throw new AuthenticationLockUserException(string.Format("You must wait about {0} minute(s) to unlock user.", Math.Round(increaseTime)))
            {
                 WaitMinutes = Math.Round(increaseTime)
            };
        }
        public static long GetThreadId
        {
            get { return ThreadingHelper.GetThreadId(); }
        }
        public static LoginCredential CreateEnterpriseFrameworkLogin(string userName, string password, bool setCurrent)
        {
            return CreateEnterpriseFrameworkLogin(userName, password, setCurrent, false);
        }
        /// <summary>
        /// Password login without policies or a success report. It builds the credential and
        /// rejects a wrong password with a failure report. It then logs out any earlier login,
        /// announces the user to chat, optionally makes the credential current and points
        /// PermissionCache at the user.
        /// </summary>
        public static LoginCredential CreateEnterpriseFrameworkLogin(string userName, string password, bool setCurrent, bool anonymous)
        {
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.NoPrincipal);

            var login = CreateCredential("EnterpriseFramework", userName);
            if (!login.User.PasswordCompare(password))
            {
                SecurityLoginLog.unSuccessLogin(userName, SecurityLoginLog.GetIP());
                throw new AuthenticationException(AUTHENTCATION_EXCEPTION_MESSAGE)
                {
                    UserName = userName,
                    Reason = AuthenticationFailureReason.WrongPassword
                };
            }


            Logout();
            OnlineHelper.Online(userName);
            
            if (setCurrent)
            {
                LoginCredential.AddContext(login, anonymous);
            }

            PermissionCache.Instance.SetUser(login.User);

            return login;
        }
        /// <summary>
        /// Routes chat proxy callbacks to the matching handler; it is attached only by the
        /// key-taking CreateEnterpriseFrameworkLogin overload. Callback types without a case are
        /// ignored.
        /// </summary>
        static void ProxySingleton_ProxyCallBackEvent(object sender, ProxyCallBackEventArgs e)
        {
            switch (e.callbackType)
            {
                case CallBackType.Receive:
                    Receive(e.person, e.message);
                    break;
                case CallBackType.ReceiveWhisper:
                    ReceiveWhisper(e.person, e.message);
                    break;
                case CallBackType.UserEnter:
                    UserEnter(e.person);
                    break;
                case CallBackType.UserLeave:
                    UserLeave(e.person);
                    break;
                case CallBackType.userForceLeave:
                    UserForceLeave();
                    break;
            }
        }

        /// <summary>
        /// Forwards the forced leave to ChatClient when one is set, then always ends the current
        /// login.
        /// </summary>
        private static void UserForceLeave()
        {
            if (ChatClient != null)
            {
                ChatClient.UserForceLeave();
            }
            Logout();
        }

        static void Receive(Person person, string msg)
        {
            if (ChatClient != null)
            {
                ChatClient.Receive(person, msg);
            }
        }

        static void ReceiveWhisper(Person person, string msg)
        {
            if (ChatClient != null)
            {
                ChatClient.ReceiveWhisper(person, msg);
            }
        }

        static void UserEnter(Person person)
        {
            if (ChatClient != null)
            {
                ChatClient.UserEnter(person);
            }
        }

        static void UserLeave(Person person)
        {
            if (ChatClient != null)
            {
                ChatClient.UserLeave(person);
            }
        }

        public static LoginCredential CreateEnterpriseFrameworkLogin(string userName, string password, bool setCurrent, string key)
        {
            return CreateEnterpriseFrameworkLogin(userName, password, setCurrent, key, false);
        }
        /// <summary>
        /// Works like the four-argument overload, but also reports a successful login and hooks the
        /// chat callbacks. Removing the handler before adding it keeps a single subscription when
        /// this is called repeatedly, because removing a delegate that is not attached does
        /// nothing.
        /// </summary>
        public static LoginCredential CreateEnterpriseFrameworkLogin(string userName, string password, bool setCurrent, string key, bool anonymous)
        {
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.NoPrincipal);

            var login = CreateCredential("EnterpriseFramework", userName);
            if (!login.User.PasswordCompare(password))
            {
                SecurityLoginLog.unSuccessLogin(userName, SecurityLoginLog.GetIP());
                throw new AuthenticationException(AUTHENTCATION_EXCEPTION_MESSAGE)
                {
                    UserName = userName,
                    Reason = AuthenticationFailureReason.WrongPassword
                };
            }
            SecurityLoginLog.successLogin(userName, SecurityLoginLog.GetIP());

            ChatProxySingleton.Instance.ProxyCallBackEvent -= new ChatProxySingleton.ProxyCallBackEventHandler(ProxySingleton_ProxyCallBackEvent);
            ChatProxySingleton.Instance.ProxyCallBackEvent += new ChatProxySingleton.ProxyCallBackEventHandler(ProxySingleton_ProxyCallBackEvent);

            // When hosted, the earlier login is not logged out before the new one is added.
            if (!WebHostingHelper.IsHosted) Logout();
            OnlineHelper.Online(userName);

            if (setCurrent)
            {
                LoginCredential.AddContext(login, anonymous);
            }

            PermissionCache.Instance.SetUser(login.User);

            return login;
        }

        public static LoginCredential CreateEnterpriseFrameworkLoginByKey(string userName, string password, bool setCurrent)
        {
            return CreateEnterpriseFrameworkLoginByKey(userName, password, setCurrent, false);
        }

        /// <summary>
        /// Variant that records the IP on the credential and reports failures, but neither reports
        /// success nor announces the user to chat.
        /// </summary>
        public static LoginCredential CreateEnterpriseFrameworkLoginByKey(string userName, string password, bool setCurrent, bool anonymous)
        {
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.NoPrincipal);

            var login = CreateCredential("EnterpriseFramework", userName);
            var ip = SecurityLoginLog.GetIP();
            login.UserIP = ip;
            if (!login.User.PasswordCompare(password))
            {
                SecurityLoginLog.unSuccessLogin(userName, ip);
                throw new AuthenticationException(AUTHENTCATION_EXCEPTION_MESSAGE)
                {
                    UserName = userName,
                    Reason =
                        AuthenticationFailureReason.WrongPassword
                };
            }

            Logout();

            if (setCurrent) LoginCredential.AddContext(login, anonymous);

            PermissionCache.Instance.SetUser(login.User);

            return login;
        }
        #endregion

        #region users

        /// <summary>
        /// Searches the cached Users list; when no entry has this long ID, FirstOrDefault gives the
        /// default Guid value.
        /// </summary>
        public static Guid GetUserGuidId(long Id)
        {
            var s = Users.Where(_user => _user.ID_Long == Id).Select(_user => _user.ID_Guid).FirstOrDefault();

            return s;
        }
        /// <summary>
        /// Returns the first cached user with this long ID, or null.
        /// </summary>
        public static SecurityUser GetUser(long Id)
        {
            var user = Users.Where(_user => _user.ID_Long == Id).FirstOrDefault();
            return user;
        }
        /// <summary>
        ///  users[i].ID = Guid : Id
        /// </summary>
        public static SecurityUser GetUser(Guid Id)
        {
            var user = Users.Where(_user => _user.ID_Guid == Id).FirstOrDefault();
            return user;
        }
        /// <summary>
        /// Filled on the first read of Users and never refreshed, so users added to the repository
        /// later are not seen by these lookups.
        /// </summary>
        private static IList<SecurityUser> _users;

        /// <summary>
        /// users[i].ID = long:string user.ID
        /// </summary>

        public static IList<SecurityUser> Users
        {
            // Builds the cache from GetUserList, keeping only entries that are User instances.
            // Each one gets the same hash-derived long ID that CreateCredential assigns.
            get
            {
                if (_users == null)
                {


                    _users = new List<SecurityUser>();
                    var users = Repository.Instance.UserGroupDirectory.GetUserList("");
                    foreach (var user in users)
                    {
                        if (user is User)
                        {
                            long id_long = long.Parse(user.ID.GetHashCode().ToString());
                            var sUser = new SecurityUser()
                            {
                                Description = user.Description,
                                ID_Guid = user.ID,
                                ID_Long = id_long,
                                Name = user.Name,
                                QualifiedName = user.QualifiedName
                            };
                            _users.Add(sUser);
                        }
                    }
                }

                #endregion users

                return _users;
            }
        }

        /// <summary>
        /// Does nothing when there is no current login. The user name is read before the context is
        /// cleared. The chat offline call and the logout report swallow their exceptions, while the
        /// context and permission cache are cleared regardless.
        /// </summary>
        public static void Logout()
        {
            if (LoginCredential.CurrentLogin != null)
            {
                string userName = LoginCredential.CurrentLogin.User.QualifiedName;
                try
                {
                    OnlineHelper.Offline(userName);
                    var ip = SecurityLoginLog.GetIP();
                    ServiceProvider.AnonymousCallWithResult<IActorService, bool>("LogoutReport", userName, ip);

                }
                catch (Exception)
                { }
                LoginCredential.ClearContext();
                PermissionCache.Instance.ClearCache();
            }
        }
    }
}
