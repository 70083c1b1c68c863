using System;

namespace EnterpriseFramework.Entity.Projection
{
    /// <summary>
    /// Defines the datetime value will be assigned by server. (DTO must use this attribute over date/time property).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ServerDateTimeAttribute: Attribute
    {
    }
}
