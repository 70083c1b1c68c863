/*
 * View behavior with a settable Visible flag and a settable list of view items.
 */
using System.Collections.Generic;
namespace EnterpriseFramework.Security.View
{
    public interface IViewVisible : IViewPermissionBehavior
    {
        bool Visible { set; get; }
        IList<IViewItem> Items { set; get; }
    }
}
