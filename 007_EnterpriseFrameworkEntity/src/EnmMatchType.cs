namespace EnterpriseFramework.Entity
{
    /// <summary>
    /// Match type in sql query
    /// </summary>
    public enum EnmMatchType
    {
        /// <summary>
        /// each column of a given input value is related 
        /// </summary>
        FullMatch = 1,
        /// <summary>
        /// at least one column of a given input value is related
        /// </summary>
        Contain = 2,
        /// <summary>
        /// no column of input value matches
        /// </summary>
        NoMatch = 3
    }
}
