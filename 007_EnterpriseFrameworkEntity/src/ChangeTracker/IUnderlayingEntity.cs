using System;
namespace EnterpriseFramework.Entity.ChangeTracker
{
    public interface IUnderlayingEntity
    {
        /// <summary>
        /// The underlying entity
        /// </summary>
        object Entity { get; }
        /// <summary>
        /// The runtime type captured when the entity was wrapped.
        /// </summary>
        Type EntityType { get; }
        
    }
}
