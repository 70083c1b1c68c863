using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
namespace EnterpriseFramework.Security.View
{
    /// <summary>
    /// Behaviours form a tree through ChildBehavior, and Result is the outcome after SetValue has
    /// been applied.
    /// </summary>
    public partial interface IViewPermissionBehavior
    {
        string DataMember { get; set; }
        string OperationSignature { get; set; }
        bool Result { get; }
        void SetValue(object permissionHandler, bool value);
        /// <summary>
        /// gets the behaviors
        /// </summary>
        IList<IViewPermissionBehavior> ChildBehavior { get; }
        /// <summary>
        /// append a new one
        /// </summary>
        /// <param name="behavior">behavior to append</param>
        void AppendBehavior(IViewPermissionBehavior behavior);
        /// <summary>
        /// remove the behavior of the item
        /// </summary>
        /// <param name="behavior">behavior to remove</param>
        void RemoveBehavior(IViewPermissionBehavior behavior);
    }
}
