/*
 * Callbacks a TrackableProperty sends to its container: before and after each value set, when a
 * change is accepted or rejected, and to list its change history.
 */
using System;
using System.ComponentModel;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    /// <summary>
    /// Track handler for property's states
    /// </summary>
    interface ITrackableContainer
    {
        void ProcessChangeRejected(object sender, EventArgs e);
        void ProcessChangeAccepted(object sender, EventArgs e);
        void ProcessValueChanging(object sender, PropertyChangingEventArgs e);
        void ProcessValueChanged(object sender, PropertyChangedEventArgs e);
        ValueChangeState[] ProcessListChangeHistory(object sender);
    }

}
