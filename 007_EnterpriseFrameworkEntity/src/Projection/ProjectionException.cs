/*
 * Exception type thrown when projection mapping or type matching fails.
 */
using System;


namespace EnterpriseFramework.Entity.Projection
{
    [Serializable()]
    public class ProjectionException : Exception
    {
        public ProjectionException(string msg)
            : base(msg)
        { }
    }
}
