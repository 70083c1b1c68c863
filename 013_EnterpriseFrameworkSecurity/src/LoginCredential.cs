/*
 * Holds the signed-in user's credential and keeps one current credential for the process. Under
 * web hosting the credential is serialized to JSON and stored in a forms ticket through
 * WebHostingHelper.Authentication, then deserialized again on each read. Otherwise it lives in a
 * static Hashtable shared by the whole application domain. AddContext writes the credential,
 * CurrentLogin and HasLogin read it, and ClearContext removes it. Properties marked ScriptIgnore
 * are left out of the JSON, so after a web round trip only SecurityUser, User, Name and
 * CurrentOffice come back, and IsAuthenticated is set again on read.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using EnterpriseFramework.Security.Common.Data;
using System.Security.Principal;
using System.Collections;
using System.Web;
using EnterpriseFramework.Security.Common;
using EnterpriseFramework.Entity.Common.Base;
using System.Security.Cryptography;
using System.Web.Script.Serialization;

namespace EnterpriseFramework.Security
{
    [Serializable]
    public class LoginCredential : ILoginCredential , IIdentity
    {
        /// <summary>
        /// Key of the single credential entry in CurrentDomainData.
        /// </summary>
        const string LOGIN_SLOT_NAME = "__EnterpriseFramework__UserCredential__";
        /// <summary>
        /// Static, so outside web hosting every thread in the application domain sees the same
        /// credential.
        /// </summary>
        private static Hashtable CurrentDomainData = new Hashtable();

        #region public static methodes
        /// <summary>
        /// Under hosting this signs out of forms authentication and leaves the anonymous cookie
        /// untouched; otherwise it removes the stored entry.
        /// </summary>
        public static void ClearContext()
        {
            if(WebHostingHelper.IsHosted)
            {
                WebHostingHelper.Authentication.SignOut();
            }
            else
            {
                CurrentDomainData.Remove(LOGIN_SLOT_NAME);
            }
        }

        /// <summary>
        /// Null when no credential is found; the cast assumes whatever GetContext returns is a
        /// LoginCredential.
        /// </summary>
        public static LoginCredential CurrentLogin
        {
            get
            {
                object fromContext = GetContext();
                if (fromContext == null)
                    return null;
                return (LoginCredential) fromContext;
            }
        }

        /// <summary>
        /// Under hosting this reflects forms authentication only, so after an anonymous sign-in it
        /// is false while CurrentLogin can still return a credential.
        /// </summary>
        public static bool HasLogin
        {
            get
            {
                if (WebHostingHelper.IsHosted)
                {
                    return WebHostingHelper.Authentication.IsAuthenticated;
                }
                else
                {
                    return CurrentDomainData.ContainsKey(LOGIN_SLOT_NAME);
                }
            }
        }

        /// <summary>
        /// Hosted: an authenticated request reads the forms ticket data, and any other request
        /// falls back to the anonymous ticket data. Not hosted: looks up the slot key, and if it is
        /// absent while the table holds other entries, returns the value under the first key.
        /// </summary>
        private static object GetContext()
        {
            if(WebHostingHelper.IsHosted)
            {
                if (WebHostingHelper.Authentication.IsAuthenticated)
                {
                    string data = WebHostingHelper.Authentication.GetAuthenticatedData();
                    if(data == null)
                        return null;
                    return ReadCredential(data);
                }
                else
                {
                    // Requests that are not authenticated read the anonymous ticket that
                    // AddContext writes when anonymous is true.
                    return ReadCredential(WebHostingHelper.Authentication.GetAnonymousAuthenticatedData());
                }
            }
            else
            {
                object result = CurrentDomainData[LOGIN_SLOT_NAME];
                if(result == null)
                    result = CurrentDomainData[LOGIN_SLOT_NAME];
                if (result == null && CurrentDomainData.Count != 0)
                {
                    // Hashtable key order is not defined, so with several entries the one picked
                    // here is not fixed.
                    string firstKey = CurrentDomainData.Keys.Cast<string>().FirstOrDefault();
                    result = CurrentDomainData[firstKey];
                }
                return result;
            }
        }

        /// <summary>
        /// The credential kept in the authentication data of this request: signed in, with the
        /// names AddContext encoded decoded again.
        /// </summary>
        private static LoginCredential ReadCredential(string data)
        {
            // Deserialization builds the object through the parameterless constructor, so
            // LanguageType starts as Persian and every ScriptIgnore property keeps its default.
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            LoginCredential cred = serializer.Deserialize<LoginCredential>( data );
            // IsAuthenticated is not serialized, so it is restored here for every credential read
            // back, whether anonymous or not.
            if (cred != null)
                cred.IsAuthenticated = true;
            try
            {
                // Reverses the UrlEncode done in AddContext; any exception during decoding is
                // swallowed and the credential is returned with whatever was decoded so far.
                if (HttpContext.Current != null && cred != null)
                {
                    if (cred.User != null)
                        cred.User.QualifiedName = HttpContext.Current.Server.UrlDecode(cred.User.QualifiedName);
                    if (cred.SecurityUser != null)
                        cred.SecurityUser.QualifiedName = HttpContext.Current.Server.UrlDecode(cred.SecurityUser.QualifiedName);
                }
            }
            catch
            {
            }
            return cred;
        }

        /// <summary>
        /// Hosted: URL-encodes the qualified names, serializes the credential to JSON and signs in
        /// under the user's person id, either anonymously or fully. Not hosted: stores the
        /// credential in the shared table or replaces the one already there.
        /// </summary>
        public static void AddContext(LoginCredential login , bool anonymous)
        {
            if(WebHostingHelper.IsHosted)
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                
                // Encodes in place, so the caller's object keeps the encoded names after this
                // call.
                if( HttpContext.Current != null )
                {
                    if (login.User != null)
                        login.User.QualifiedName = HttpContext.Current.Server.UrlEncode(login.User.QualifiedName);
                    if (login.SecurityUser != null)
                        login.SecurityUser.QualifiedName = HttpContext.Current.Server.UrlEncode(login.SecurityUser.QualifiedName);
                }
                
                string data = serializer.Serialize( login );
                if (anonymous)
                {
                    // login.User must not be null here, because its gnr_Person_Id, as text,
                    // becomes the ticket name.
                    WebHostingHelper.Authentication.AnonymousSignIn(login.User.gnr_Person_Id.ToString(), data, false);
                }
                else
                {
                    WebHostingHelper.Authentication.SignIn(login.User.gnr_Person_Id.ToString(), data, false);
                }
            }
            else
            {
                if (!CurrentDomainData.ContainsKey(LOGIN_SLOT_NAME))
                    CurrentDomainData.Add(LOGIN_SLOT_NAME, login);
                else
                    CurrentDomainData[LOGIN_SLOT_NAME] = login;
            }
        }
        #endregion public static methodes
        
        #region constructor
        /// <summary>
        /// Also used when JSON is read back, which is how deserialized credentials get the Persian
        /// language default.
        /// </summary>
        public LoginCredential()
        {
            LanguageType = LanguageType.Persian;
        }

        /// <summary>
        /// Marks the identity as authenticated and clears the selected role to Guid.Empty.
        /// </summary>
        public LoginCredential(string authenticationType, string name) : this()
        {
            this.AuthenticationType = authenticationType;
            this.IsAuthenticated = true;
            this.Name = name;
            SelectedRole = Guid.Empty;
        }
        #endregion constructor

        #region ILoginCredential Members

        public SecurityUser SecurityUser
        {
            get;
            set;
        }

        public User User
        {
            get;
            set;
        }

        #endregion

        [ScriptIgnore]
        public Guid SelectedRole
        {
            get;
            set;
        }


        #region IIdentity Members

        [ScriptIgnore]
        public string AuthenticationType
        {
            get;
            set;
        }

        [ScriptIgnore]
        public LanguageType LanguageType
        {
            get;
            set;
        }

        [ScriptIgnore]
        public bool IsAuthenticated
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        [ScriptIgnore]
        public string UserIP
        {
            get;
            set;
        }

        [ScriptIgnore]
        public string ProcessId
        {
            get;
            set;
        }


        [ScriptIgnore]
        public Guid[] RoleHierarchy
        {
            get;
            set;
        }

        /// <summary>
        /// Not serialized, so after a web round trip Offices is null and the SetCurrentOffice
        /// methods leave CurrentOffice as it is.
        /// </summary>
        [ScriptIgnore]
        public Office[] Offices { get; set; }


        public Office CurrentOffice { get; set; }

        /// <summary>
        /// Keeps the current office when its OfficeID already matches; otherwise takes the first
        /// office in Offices with that id. CurrentOffice is unchanged when nothing matches or
        /// Offices is null.
        /// </summary>
        public void SetCurrentOffice(long officeId)
        {
            if (CurrentOffice != null && CurrentOffice.OfficeID == officeId)
                return;

            var selectedOffice = Offices == null ? null : Offices.Where(itm => itm.OfficeID == officeId).FirstOrDefault();
            if (selectedOffice!=null)
            {
                CurrentOffice = selectedOffice;
            }
        }

        /// <summary>
        /// Same as SetCurrentOffice, but matches on OfficeRef instead of OfficeID.
        /// </summary>
        public void SetCurrentOfficeByGnrOffice(long gnr_office_Id)
        {
            if (CurrentOffice != null && CurrentOffice.OfficeRef == gnr_office_Id)
                return;

            var selectedOffice = Offices == null ? null : Offices.Where(itm => itm.OfficeRef == gnr_office_Id).FirstOrDefault();
            if (selectedOffice != null)
            {
                CurrentOffice = selectedOffice;
            }
        }
        #endregion
    }

    /// <summary>
    /// Only ID_Guid, ID_Long and QualifiedName survive JSON serialization; Description and Name are
    /// ignored.
    /// </summary>
    [Serializable]
    public class SecurityUser
    {
        public Guid ID_Guid { get; set; }

        public Int64 ID_Long { get; set; }
        [ScriptIgnore]
        public string Description { get; set; }

        public string QualifiedName { get; set; }

        [ScriptIgnore]
        public string Name { get; set; }
    }
}
