/*
 * Decides whether a type passes a configurable filter made of five parts, each holding Like and
 * Unlike strings. AspectFilter creates one of each part and ANDs their Match results for a given
 * Type. The class, layer and application parts derive a name from the type or its assembly, the IP
 * part takes the caller's IP from the current credential, and the network part accepts everything.
 * In the comparing parts, Like selects and Unlike excludes by substring search, and a Like hit
 * wins over Unlike.
 */
namespace Log4net.Common
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.ComponentModel;

    /// <summary>
    /// A Application filter contains all neccessary informations to filter logging-information
    /// </summary>
    #region ApplicationFilter

    public class AspectFilter
    {
        private AFClassType classType;
        public AFClassType ClassType
        {
            get { return classType; }
            set { classType = value; }
        }

        private AFNetwork network;
        public AFNetwork Network
        {
            get { return network; }
            set { network = value; }
        }

        private AFLayer layer;
        public AFLayer Layer
        {
            get { return layer; }
            set { layer = value; }
        }

        private AFApplication application;
        public AFApplication Application
        {
            get { return application; }
            set { application = value; }
        }

        private AFIps ips;
        public AFIps Ips
        {
            get { return ips; }
            set { ips = value; }
        }

        /// <summary>
        /// Every part starts as a non-null instance with empty Like and Unlike, so a fresh filter
        /// accepts any type as long as a credential with an IP is available.
        /// </summary>
        public AspectFilter()
        {
            ClassType = new AFClassType();
            Network = new AFNetwork();
            Layer = new AFLayer();
            Application = new AFApplication();
            Ips = new AFIps();
        }

        /// <summary>
        /// Runs every part filter against the type and times the run; the type matches when every
        /// part matches.
        /// </summary>
        public bool Match(Type target)
        {
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();

            // &= does not short-circuit, so all five parts run even after one has already rejected
            // the type.
            bool match = true;

            match &= ClassType.Match(target);
            match &= Network.Match(target);
            match &= Layer.Match(target);
            match &= Application.Match(target);
            match &= Ips.Match(target);

            stopwatch.Stop();

            long t = stopwatch.ElapsedMilliseconds;

            return match;
        }
    }
    #endregion

    #region AFClasstype
    public class AFClassType : IAspectFilter
    {
        private string like = "";
        private string unlike = "";

        [DefaultValue("")]
        public string Like
        {
            get { return like; }
            set { like = value; }
        }

        [DefaultValue("")]
        public string Unlike
        {
            get { return unlike; }
            set { unlike = value; }
        }

        /// <summary>
        /// Tests the type's short Name by substring search. With Like "CustomerBD,OrderBD",
        /// CustomerBD returns true at once even if Unlike lists it too. With Like "*" and Unlike
        /// "OrderBD", OrderBD returns false and CustomerBD true. With Like "OrderBD" and Unlike
        /// empty, CustomerBD returns false.
        /// </summary>
        public bool Match(Type data)
        {
            bool match = false;

            if (string.IsNullOrEmpty(Like) || Like == "*") match = true;
            // This condition holds for any non-null Like, so the Contains check runs for "*" as
            // well.
            if (!string.IsNullOrEmpty(Like) || Like != "*")
            {
                if (Like.Contains(data.Name)) return true;
            }

            if (string.IsNullOrEmpty(Unlike)) return match;
            // Unlike "*" turns accept-all into reject-all for every name that Like did not already
            // accept.
            if (Unlike == "*") match = false;
            if (!string.IsNullOrEmpty(Unlike) || Unlike != "*")
            {
                if (Unlike.Contains(data.Name)) return false;
            }

            return match;
        }
    }
    #endregion

    #region AFNetwork
    public class AFNetwork : IAspectFilter
    {
        /// <summary>
        /// These fields start null, not "", because DefaultValue only describes a default and sets
        /// nothing.
        /// </summary>
        private string like;
        private string unlike;

        [DefaultValue("")]
        public string Like
        {
            get { return like; }
            set { like = value; }
        }

        [DefaultValue("")]
        public string Unlike
        {
            get { return unlike; }
            set { unlike = value; }
        }

        /// <summary>
        /// Ignores Like and Unlike, so this part never narrows the result.
        /// </summary>
        public bool Match(Type data)
        {
            return true;
        }
    }
    #endregion

    #region AFLayer
    public class AFLayer : IAspectFilter
    {
        private string like = "";
        private string unlike = "";

        [DefaultValue("")]
        public string Like
        {
            get { return like; }
            set { like = value; }
        }

        [DefaultValue("")]
        public string Unlike
        {
            get { return unlike; }
            set { unlike = value; }
        }

        public bool Match(Type data)
        {
            // The assembly name is only a fallback. Split always returns at least one element, so
            // the name is always replaced by the first dot-separated segment of the type's full
            // name; Sales.Business.CustomerBD gives Sales.
            string name = data.Assembly.GetName().Name;

            string[] n = data.ToString().Split('.');
            if (n.Length > 0) name = n[0];

            bool match = false;

            if (string.IsNullOrEmpty(Like) || Like == "*") match = true;
            if (!string.IsNullOrEmpty(Like) || Like != "*")
            {
                // The comparison is case-sensitive, as in the class part.
                if (Like.Contains(name)) return true;
            }

            if (string.IsNullOrEmpty(Unlike)) return match;
            if (Unlike == "*") match = false;
            if (!string.IsNullOrEmpty(Unlike) || Unlike != "*")
            {
                if (Unlike.Contains(name)) return false;
            }

            return match;
        }
    }
    #endregion

    #region AFApplication
    public class AFApplication : IAspectFilter
    {
        private string like = "";
        private string unlike = "";

        [DefaultValue("")]
        public string Like
        {
            get { return like; }
            set { like = value; }
        }

        [DefaultValue("")]
        public string Unlike
        {
            get { return unlike; }
            set { unlike = value; }
        }

        public bool Match(Type data)
        {
            // The assembly name is upper-cased and, when it has dots, reduced to its second
            // segment: Company.Sales.Client gives SALES, while a one-segment name stays whole.
            string name = data.Assembly.GetName().Name.ToUpper();

            if (name.Split('.').Length > 1) name = name.Split('.')[1];

            bool match = false;

            if (string.IsNullOrEmpty(Like) || Like == "*") match = true;
            if (!string.IsNullOrEmpty(Like) || Like != "*")
            {
                // Like is upper-cased as well, so this part compares without regard to case.
                if (Like.ToUpper().Contains(name)) return true;
            }

            if (string.IsNullOrEmpty(Unlike)) return match;
            if (Unlike == "*") match = false;
            if (!string.IsNullOrEmpty(Unlike) || Unlike != "*")
            {
                if (Unlike.ToUpper().Contains(name)) return false;
            }

            return match;
        }
    }
    #endregion

    #region AFIps
    public class AFIps : IAspectFilter
    {
        private string like = "";
        private string unlike = "";

        [DefaultValue("")]
        public string Like
        {
            get { return like; }
            set { like = value; }
        }

        [DefaultValue("")]
        public string Unlike
        {
            get { return unlike; }
            set { unlike = value; }
        }

        public bool Match(Type data)
        {
            EnterpriseFramework.Security.LoginCredential cred = null;

            // Inside a valid server context the IP comes from the server-side token, otherwise
            // from the current client login. Either way the credential and its UserIP must be
            // non-null, since Contains throws on a null argument.
            if (WcfUtils.ServerContext.IsServerValid) cred = WcfUtils.ServerContext.Current.Token;
            else cred = EnterpriseFramework.Security.LoginCredential.CurrentLogin;

            bool match = false;

            if (string.IsNullOrEmpty(Like) || Like == "*") match = true;
            if (!string.IsNullOrEmpty(Like) || Like != "*")
            {
                if (Like.Contains(cred.UserIP)) return true;
            }

            if (string.IsNullOrEmpty(Unlike)) return match;
            if (Unlike == "*") match = false;
            if (!string.IsNullOrEmpty(Unlike) || Unlike != "*")
            {
                if (Unlike.Contains(cred.UserIP)) return false;
            }

            return match;
        }
    }
    #endregion

    /// <summary>
    /// Contract shared by the five filter parts; AspectFilter calls Match on each part with the
    /// type being filtered.
    /// </summary>
    public interface IAspectFilter
    {
        string Like
        {
            get;
            set;
        }

        string Unlike
        {
            get;
            set;
        }

        bool Match(Type data);
    }
}
