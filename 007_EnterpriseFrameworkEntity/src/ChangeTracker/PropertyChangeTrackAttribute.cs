using System;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    /// <summary>
    /// Identify the property to be tracked
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Property)]
    public class PropertyChangeTrackAttribute : Attribute
    {
    }
}
