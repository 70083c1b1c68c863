/*
 * Checks whether the current login's office may call a given method of a class, and checks
 * operations on workflow resources. ClassPermission turns a Type and a MethodInfo into resource
 * and operation records through DataFactory and SourceAddressFactory. It then hands them to
 * PermissionBase.CheckAccessCore, which reads stored permissions and combines them with the
 * strategy chosen from Policy. When DataFactory returns no record for the class or method, the
 * typed overloads grant access. HumanWorkflowPermission does the same for a workflow address and
 * falls back to a filled array when the workflow is not registered.
 */
using System;
using System.Linq;
using EnterpriseFramework.Security.Common.Data;
using System.Diagnostics;
using EnterpriseFramework.Security.Registry;

namespace EnterpriseFramework.Security.PermissionControl
{
	public class ClassPermission : PermissionBase
	{
		public ClassPermission(IApplicationIdentifier appId)
			: base(appId)
		{
            // Replaces the base default policy; Strict is the only mode for which
            // AccessStrategyFactory passes the predicate on to the strategy.
            Policy = new PermissionPolicy(OverridenMode.Strict, MissingAttitudeMode);
		}

		#region Factory Methods

	    public static MissingAttitudeMode MissingAttitudeMode
	    {
	        get { return MissingAttitudeMode.Pessimistic; }
	    }

		public static bool DefaultAccess
		{
			get { return MissingAttitudeMode == MissingAttitudeMode.Pessimistic; }
		}

		#endregion

        /// <summary>
        /// Through this overload, the frame lookup in CheckDemand(credential) lands on the method
        /// that called Demand.
        /// </summary>
        public override void Demand(ILoginCredential credential)
        {
            if (!CheckDemand(credential))
                throw new PermissionException();
        }

        public override void Demand(ILoginCredential credential, Type resourceName, System.Reflection.MethodInfo operation)
        {
            if (!CheckDemand(credential, resourceName, operation))
                throw new PermissionException();
        }

        /// <summary>
        /// Returns true without consulting stored permissions when DataFactory gives null for the
        /// class or for the method. Otherwise it returns the single flag for this one operation.
        /// </summary>
        public override bool CheckDemand(ILoginCredential credential, Type resourceType, System.Reflection.MethodInfo operation)
        {
            var resource = DataFactory.CreateClassResource(Application.ID, SourceAddressFactory.CreateClassAddress(resourceType));

            if (resource == null)
                return true;

            var operationData = DataFactory.CreateOperation(resource.ID, SourceAddressFactory.CreateMethodAddress(operation));
            if (operationData==null)
                return true; 

            return CheckAccessCore(credential, Application, (ClassResource)resource, new Operation[] { operationData }, null)[0];
        }


        /// <summary>
        /// Follows the overload above, with two additions. A non-empty resourceName replaces the
        /// created resource's Name. The predicate is passed on to decide results that carry a rule.
        /// </summary>
        public bool CheckDemand(ILoginCredential credential, Type resourceType, System.Reflection.MethodInfo operation, string resourceName, PermissionConditionCheckDelegate predicate)
        {
            var resource = DataFactory.CreateClassResource(Application.ID, SourceAddressFactory.CreateClassAddress(resourceType));

            if (resource == null)
                return true;
            
            if (!string.IsNullOrEmpty(resourceName)) 
            {
                resource.Name = resourceName;
            }

            var operationData = DataFactory
                                .CreateOperation(resource.ID, SourceAddressFactory.CreateMethodAddress(operation));

            if (operationData == null)
                return true;

            return CheckAccessCore(credential, Application, (ClassResource)resource, new Operation[] { operationData }, predicate)[0];
        }

		/// <summary>
		/// Finds the class and method to check from the call stack. StackTrace(1) skips this
		/// method, and frame 1 of that trace is the caller of whoever called CheckDemand. So a
		/// direct call checks the caller's caller, while a call through Demand(credential) checks
		/// the method that called Demand.
		/// </summary>
		public override bool CheckDemand(ILoginCredential credential)
		{
			var current = new StackTrace(1);
			var invoker = current.GetFrame(1).GetMethod();

			var resource = DataFactory
			                     .CreateClassResource(Application.ID, SourceAddressFactory.CreateClassAddress(invoker.DeclaringType));
			var operationData = DataFactory
			                          .CreateOperation(resource.ID, SourceAddressFactory.CreateMethodAddress(invoker));
				
			return CheckAccessCore(credential, Application, (ClassResource) resource, new Operation[] {operationData}, null)[0];
		}

        /// <summary>
        /// Reports whether the stored permissions for this method are all rule-based. These results
        /// come straight from the repository for the default scope, without aggregation. An
        /// unregistered class or method gives false.
        /// </summary>
        public bool IsConditionalPermission(ILoginCredential credential, Type resourceType, string resourceName, System.Reflection.MethodInfo operation)
        {
            var officeId = credential.CurrentOffice.OfficeID;
           
            var resource = DataFactory.CreateClassResource(Application.ID, SourceAddressFactory.CreateClassAddress(resourceType));

            if (resource == null)
                return false;

            if (!string.IsNullOrEmpty(resourceName))
            {
                resource.Name = resourceName;
            }

            var operationData = DataFactory
                                .CreateOperation(resource.ID, SourceAddressFactory.CreateMethodAddress(operation));

            if (operationData == null)
                return false;

            var results = Repository.Permissions
                .CheckPermission(officeId, Application.DefaultScope.QualifiedName,  Application, new Resource[] { resource }, new Operation[] { operationData });
            
            // True only when at least one result exists and none has a fixed Access value.
            // Example: Access values null and null give true; null and true give false; no results
            // give false.
            var hasCondition = results.Any() && results.All(f => !f.Access.HasValue);

            return hasCondition;
        }
	}

    /// <summary>
    /// Checks operations on a workflow resource found by address. It uses the application object
    /// from RegistryStatics rather than the one the base constructor loads. Its instance policy is
    /// Strict and treats missing permissions optimistically.
    /// </summary>
    public class HumanWorkflowPermission : PermissionBase
    {
        IWorkflowAddress _address;
        EnterpriseFramework.Security.Common.Data.Application _humanWorkflowApplication;
        
        public static MissingAttitudeMode MissingAttitudeMode
        {
            get { return MissingAttitudeMode.Pessimistic; }
        }

        public HumanWorkflowPermission(IWorkflowAddress address)
            : base(new GenericApplicationIdentifier("http://EnterpriseFramework/HWFMS", "Human Workflow Management System", "1.0.0.0"))
        {
            _humanWorkflowApplication = Management.RegistryStatics.HumanWorkflowApplication;
            _address = address;
            Policy = new PermissionPolicy(OverridenMode.Strict, MissingAttitudeMode.Optimistic);
        }

        /// <summary>
        /// When TryReadWorkflow fails, returns an array as long as requestedList filled from the
        /// missing attitude. Otherwise it returns the aggregation result for the workflow resource.
        /// </summary>
        public bool[] CheckAccess(ILoginCredential credential, Operation[] requestedList)
        {
            var resource = DataFactory.CreateWorkflowResource(_humanWorkflowApplication.ID, _address);

            if (!Repository.Applications.Resources.TypedReader.TryReadWorkflow(resource))
                return createEmpty(requestedList.Length);

            return CheckAccessCore(credential, _humanWorkflowApplication, resource, requestedList, null);
        }
        /// <summary>
        /// With the Optimistic policy set in the constructor, three requested operations give
        /// [true, true, true].
        /// </summary>
        private bool[] createEmpty(int length)
        {
            var list = new bool[length];
            for (var i = 0; i < length; i++)
                list[i] = Policy.MissingAttitude == MissingAttitudeMode.Optimistic;
            return list;
        }
    }
}
