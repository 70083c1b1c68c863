using System;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    /// <summary>
    ///Exceptions that threw by the "EntityChangeTracker" class
    /// </summary>
    public class EntityChangeTrackerException:Exception
    {
        /// <summary>
        /// Exception
        /// </summary>
        /// <param name="msg">message</param>
        /// <param name="inner">inner exception</param>
        public EntityChangeTrackerException(String msg, Exception inner) : base(msg, inner) { }
        /// <summary>
        /// Exception
        /// </summary>
        /// <param name="msg">message</param>
        public EntityChangeTrackerException(String msg) : base(msg) { }
        /// <summary>
        /// Exception
        /// </summary>
        public EntityChangeTrackerException() { }
    }
}
