using System.Linq;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    /// <summary>
    /// Represets the state of entity property value
    /// </summary>
    public enum PropertyValueState
    {
        /// <summary>
        /// The property value has not changed
        /// </summary>
        Unchanged=0,
        /// <summary>
        /// The property value is in a state that is different from originall value
        /// </summary>
        Dirty=1
    }
}
