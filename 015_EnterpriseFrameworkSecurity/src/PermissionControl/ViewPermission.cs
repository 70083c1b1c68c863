using System;
using System.Collections.Generic;
using System.Linq;
using EnterpriseFramework.Security.Common;
using EnterpriseFramework.Security.Common.Data;
using EnterpriseFramework.Security.View;


namespace EnterpriseFramework.Security.PermissionControl
{
    /// <summary>
    /// Resolves a demand per view operation and pushes each allow or deny onto the matching screen
    /// element; the static mode is always Optimistic, while instances get a Pessimistic policy.
    /// </summary>
    public class ViewPermission : PermissionBase
    {
        static public MissingAttitudeMode MissingAttitudeMode { get { return MissingAttitudeMode.Optimistic; } }
        IViewDefinition _viewDefinition;
        OperationEx[] _ops;
        OperationEx[] _opsGridex;
        public ViewPermission(IApplicationIdentifier appId, IViewDefinition definition)
            : base(appId)
        {
            // Previous demands are included, and an operation with no stored grant is blocked.
            Policy = new PermissionPolicy(OverridenMode.IncludePreviousDemands, MissingAttitudeMode.Pessimistic);
            _viewDefinition = definition;

            // Order matters: ApplyResults indexes the results array by position in _ops, so
            // results must come back in this order.
            _ops = createOperation(_viewDefinition);
            _opsGridex = createGridexOperation(_viewDefinition);
        }
        public ViewPermission(IApplicationIdentifier appId)
            : base(appId)
        {
            Policy = new PermissionPolicy(OverridenMode.IncludePreviousDemands, MissingAttitudeMode.Pessimistic);

            // _viewDefinition is never assigned by this constructor, so the view definition is
            // null when it is passed here.
            _ops = createOperation(_viewDefinition);
            _opsGridex = createGridexOperation(_viewDefinition);
        }

        /// <summary>
        /// Enforce demands for the security permissions on the supplied login credential 
        /// </summary>
        /// <param name="login"></param>
        public override void Demand(ILoginCredential login)
        {
            var results = CheckDemand(login);
            ApplyResults(results);
        }
        /// <summary>
        /// Apply the result to current operation. 
        /// If the the operation has be associated with a viewItem, this function will operate against the view item's associated control and operation respectively
        /// otherwise, it changes it's own value.
        /// </summary>
        /// <param name="results"></param>
        public void ApplyResults(bool[] results)
        {

            // results[i] belongs to _ops[i]; a shorter or null results array makes this loop
            // throw.
            for (var i = 0; i < _ops.Length; i++)
            {
                foreach (var item in _ops[i].Address.PermissionControl)
                {
                    // A negated binding inverts the decision, so a denied operation can switch an
                    // element on, for example making a "hidden" flag true.
                    if (item.Negate)
                        _ops[i].Address.SetValue(_ops[i], !results[i]);
                    else
                        _ops[i].Address.SetValue(_ops[i], results[i]);
                }

            }
            if (_opsGridex != null)
            {
                // Gridex items take the decision of the first view operation with the same name;
                // with no match they are set to false.
                foreach (var item in _opsGridex)
                {
                    var cur = 0;
                    var curVal = false;
                    for (var s = 0; s < _ops.Length; s++)
                    {
                        if (_ops[s].Name == item.Name)
                        {
                            cur = s;
                            curVal = results[s];
                            break;
                        }
                    }
                    item.Address.SetValue(item, curVal);
                }
            }

        }
        /// <summary>
        /// Check the demand against the supplied login credential 
        /// </summary>
        /// <param name="login"></param>
        /// <returns></returns>
        public bool[] CheckDemand(ILoginCredential login)
        {
            // The role list holds the role hierarchy plus the user's own ID, but CheckAccessCore
            // is given login rather than this list.
            var role = new List<Guid>();
            role.AddRange(login.RoleHierarchy);
            role.Add(login.User.ID);

            // With no operations this returns null, and Demand then passes null to ApplyResults;
            // this only works because the loop over an empty _ops never reads it.
            if (_ops.Length == 0) return null;
            ViewResource res = new ViewResource()
            {
                Name = _viewDefinition.Name,
                Namespace = _viewDefinition.Namespace,
                InstanceIdentifier = _viewDefinition.InstanceIdentifier
            };

            var result = CheckAccessCore(login, Application, res, _ops, null);

            // Results are already applied here, so Demand applies them a second time.
            ApplyResults(result);

            return result;
        }

        /// <summary>
        /// Gets the operations which has been/should be checked for authherization
        /// </summary>
        public Operation[] Operations { get { return _ops; } }


        /// <summary>
        /// Gets the access for the viewpermission by usage of it's viewbindings and operation name
        /// </summary>
        /// <param name="operaionName">the name of the operation</param>
        /// <returns>true if the operation is permitted; otherwise, false</returns>
        public override bool GetOperaionAccess(string operaionName)
        {
            // The list is null, so iterating it throws before any binding is examined.
            List<OperationEx> operations = null;
            foreach (var item in operations)
            {
                // Only the first permission control's owner is inspected; it must be a Windows
                // Forms Control.
                var firstOrDefault = item.Address.PermissionControl.FirstOrDefault().Owner as System.Windows.Forms.Control;
                if (firstOrDefault.DataBindings.Count > 0)
                {

                    if (firstOrDefault.DataBindings[0].BindingMemberInfo.BindingMember == operaionName)
                        return firstOrDefault.Visible;
                }

            }
            return false;
        }

        OperationEx[] createOperation(IViewDefinition desc)
        {
            var operations = new List<OperationEx>();
            foreach (var item in desc.GetItems())
            {
                // Every item gets the full item list, so an item can see its sibling items.
                item.Items = desc.GetItems();
                OperationEx op = new OperationEx()
                {
                    Name = item.Name,
                    Signature = item.OperationSignature,
                    Type = (byte)OperationType.VirtualMember,
                    Address = item
                };
                operations.Add(op);
            }
            return operations.ToArray();
        }
        /// <summary>
        /// Description carries the item's DataMember, which the view operations do not have.
        /// </summary>
        OperationEx[] createGridexOperation(IViewDefinition desc)
        {
            var operations = new List<OperationEx>();
            foreach (var item in desc.GetGirdexItems())
            {
                item.Items = desc.GetItems();
                OperationEx op = new OperationEx()
                {
                    Description = item.DataMember,
                    Name = item.Name,
                    Signature = item.OperationSignature,
                    Type = (byte)OperationType.VirtualMember,
                    Address = item
                };
                operations.Add(op);
            }
            return operations.ToArray();
        }

    }
}
