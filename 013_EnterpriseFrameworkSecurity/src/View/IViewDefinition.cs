using System.Collections.Generic;

namespace EnterpriseFramework.Security.View
{
    /// <summary>
    /// Describes a screen whose elements can be secured by permission.
    /// </summary>
    public interface IViewDefinition
    {
        // Identity of this view
        string Name { get; }
        string Namespace { get; }

        // Any instance specific identifier
        string InstanceIdentifier { get; }

        IList<IViewItem> GetItems();
        /// <summary>
        /// Returns the grid elements separately from the plain elements given by GetItems.
        /// </summary>
        IList<IViewItem> GetGirdexItems();
    }
}
