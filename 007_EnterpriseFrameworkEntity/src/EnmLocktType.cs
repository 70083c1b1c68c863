namespace EnterpriseFramework.Entity
{
    /// <summary>
    /// Lock type in application level
    /// </summary>
    public enum EnmLocktType
    {
        /// <summary>
        /// For the object type to be locked 
        /// </summary>
        LockType = 1,
        /// <summary>
        /// For object instance to be locked
        /// </summary>
        LockInstance = 2
    }

}
