using System.Collections.Generic;

namespace EnterpriseFramework.Entity.Projection
{
    /// <summary>
    /// Values start at 1, so 0 is not a valid relation type.
    /// </summary>
    public enum RelationType
    {
        
        /// <summary>
        /// One to many
        /// </summary>
        List=1,
        
        /// <summary>
        /// One to one
        /// </summary>
        Direct=2,
        
        /// <summary>
        /// One to many and has pivot class that performs many to many
        /// </summary>
        InDirect=3
    }
}
