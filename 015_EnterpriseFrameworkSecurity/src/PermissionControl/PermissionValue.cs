/*
 * Wraps one stored permission result with the login and an optional predicate, and works out the
 * effective access from them. Args starts as an empty Hashtable per instance.
 */
using System.Collections;
using System.Collections.Generic;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security.PermissionControl
{
	public class PermissionValue
	{
		#region Attributes
		
		PermissionResult _pr;
		ILoginCredential _login;
		IDictionary _args;
		PermissionConditionCheckDelegate _predicateCondition;

		#endregion

		#region Constructor

		public PermissionValue(PermissionResult pr, ILoginCredential login, PermissionConditionCheckDelegate predicateCondition)
		{
			_args = new Hashtable();
			_login = login;
			_pr = pr;
			_predicateCondition = predicateCondition;
		}

		#endregion

		#region Properties
		public PermissionResult PermissionResult
		{
			get { return _pr; }
		}

		public IDictionary Args
		{
			get { return _args; }
		}

		/// <summary>
		/// A result without a rule returns its fixed Access value, which must be non-null or Value
		/// throws InvalidOperationException. A result with a rule is decided by the predicate from
		/// the operator, operation name and rule text, and is denied when no predicate was given.
		/// </summary>
		public bool Access
		{
			get 
            {
                if (_pr.Rule == null)
                    return _pr.Access.Value;

                if (_predicateCondition != null)
                {
                    return _predicateCondition(_pr.Operator, _pr.OperationName, _pr.Rule);
                }
                else
                    return false;
                        
                       
            }
		}
		#endregion //Properties
	}
}
