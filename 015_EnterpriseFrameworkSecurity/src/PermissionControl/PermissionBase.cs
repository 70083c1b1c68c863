/*
 * Base class for permission checks tied to one application. The constructor loads the application
 * record from the shared repository by namespace, name and version. It also sets a default policy
 * that subclasses replace. Subclasses build a resource and operations and call CheckAccessCore.
 * CheckAccessCore reads stored permissions for the login's current office and the application's
 * default scope, then combines them with a strategy chosen from Policy. It logs the inputs and the
 * flags to a file and returns the flags. The base CheckDemand overloads and GetOperaionAccess
 * return false, and the base Demand overloads do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Security.Common;
using EnterpriseFramework.Security.Common.Data;
using Repository = EnterpriseFramework.Security.Management.Repository;
using EnterpriseFramework.Security.Registry;
using System.Reflection;

namespace EnterpriseFramework.Security.PermissionControl
{
    public abstract class PermissionBase
    {
        /// <summary>
        /// Each read returns the shared Repository.Instance, not a stored copy.
        /// </summary>
        protected EnterpriseFramework.Security.Management.Repository Repository 
        {
            get { return EnterpriseFramework.Security.Management.Repository.Instance; } 
        }

        #region Default Constructor

        private string  _defaultScope;



        /// <summary>
        /// Starts as "Default"; CheckAccessCore does not read it and uses the application's
        /// DefaultScope instead.
        /// </summary>
        public string ScopeQualifiedName
        {
            get { return _defaultScope; }
            set { _defaultScope = value; }
        }

        /// <summary>
        /// Subclass constructors run after this and overwrite the ExceptionByUser/Pessimistic
        /// policy set here.
        /// </summary>
        protected PermissionBase(IApplicationIdentifier appId)
        {
            // initializations
            _defaultScope = "Default";
            this.Policy = new PermissionPolicy(OverridenMode.ExceptionByUser, MissingAttitudeMode.Pessimistic);
            init(appId.Namespace, appId.Name, appId.Version);
        }

        public PermissionPolicy Policy { get; protected set; }


        /// <summary>
        /// Builds a lookup record from the identifier and replaces it with the result of
        /// Repository.Applications.Read. From then on, Application holds the stored record, whose
        /// ID and DefaultScope the checks use.
        /// </summary>
        private void init(string @namespace, string name, string version)
        {
            if (Application == null)
                Application = new Application() { Name = name, Namespace = @namespace, Version = version };

            Application = Repository.Applications.Read(Application);
        }

        #endregion

        public virtual Application Application { get; private set; }

        #region Helper Methods

        /// <summary>
        /// Keeps each item whose result equals the opposite of filterCondition. Example:
        /// filterCondition false, results [true, false, true] and inputs [a, b, c] give [a, c];
        /// filterCondition true gives [b]. Both arrays must be non-null and of equal length.
        /// </summary>
        public T[] FilterArray<T>(bool filterCondition, bool[] results, T[] inputList)
        {
            if (results == null || inputList == null)
                throw new ArgumentNullException("result or list is null");
            if (results.Length != inputList.Length)
                throw new ArgumentException("result and list size must be the same");
            var newList = new List<T>();
            for (int i = 0; i < inputList.Length; i++)
                if ((results[i] == !filterCondition))
                    newList.Add(inputList[i]);

            return newList.ToArray();
        }

        /// <summary>
        /// Throws InvalidOperationException when the application has no default scope, because the
        /// permission lookup is keyed by that scope's qualified name. A new aggregator, and so a
        /// new strategy, is built from the current Policy on every call.
        /// </summary>
        protected bool[] CheckAccessCore(ILoginCredential credential, Application applicationId, Resource resourceId, Operation[] requestedList, PermissionConditionCheckDelegate predicate)
		{
            var officeId = credential.CurrentOffice.OfficeID;
            
			//Read Applicable Permission
		    if (applicationId.DefaultScope== null)
		    {
		        var msg = string.Format("does not define scope for Application {0}", applicationId.Name);
		        throw new InvalidOperationException(msg);
		    }

			var list = Repository.Instance.Permissions.CheckPermission(officeId, applicationId.DefaultScope.QualifiedName, Application, new Resource[] { resourceId }, requestedList);

			//Aggregate result
			var aggregator = new PermissionAggregator(this.Policy, requestedList, predicate);
			var result = aggregator.Aggregator.CheckAccess(credential, list);

            // The log inputs are the requested operations followed by the credential, application
            // and resource; the outputs are each result flag as a string.
            var list1 = new List<object>();
            list1.AddRange(requestedList.ToList());
            list1.AddRange(new List<object> { credential, applicationId, resourceId });
            var z = new List<string>();
            foreach (var f in result)
                z.Add(f.ToString());
            
            SecurityLoggerFactory.FileLogger.LogToFile(list1, z.ToList<object>(), "CheckAccessCore", credential.User);
			return result;
		}

		#endregion //Helper Methods

		#region Domain specific Methods

		//
		// This methods should be defined in all permission types
		// ******************************************************
		
		public virtual void Demand(ILoginCredential credential){}

		public virtual bool CheckDemand(ILoginCredential credential){return false;}

        public virtual bool CheckDemand(ILoginCredential credential, Type resourceName, System.Reflection.MethodInfo operation)
        {
            return false;
        }

        public virtual void Demand(ILoginCredential credential, Type resourceName, System.Reflection.MethodInfo operation)
        { }
        
        public virtual bool GetOperaionAccess(string operationName)
		{
			return false;
		}

		#endregion //Domain specific Methods
	}
}
