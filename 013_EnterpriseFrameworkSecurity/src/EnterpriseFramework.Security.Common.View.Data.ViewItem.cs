/*
 * Declares a node in a tree of view items: each item has child Items, attached permission
 * behaviors, a Boolean Value, and SetValue to change that value through a permission handler.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using EnterpriseFramework.Security.View;

namespace EnterpriseFramework.Security
{
    public interface IViewItem
    {
        string OperationSignature { get; }
        string Name { get; }
        IList<IViewItem> Items { get;set; }
        IList<IViewPermissionBehavior> PermissionControl { get;  }
        bool Value { get; }
        string DataMember { get; }
        void SetValue(object permissionHandler, bool value);
    }
}
