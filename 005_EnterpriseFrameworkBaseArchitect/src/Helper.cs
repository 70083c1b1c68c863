/*
 * Helpers for BaseEntity instances: finding an entity's own type behind Entity Framework dynamic
 * proxies, and testing whether its ObjectState is New.
 */
using System;
using System.Linq;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common.DomainObject;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common
{
    public static class Helper
    {        

        public static Type GetType(BaseEntity entity)
        {
            Type result = entity.GetType();
            // A proxy type derives from the entity class, so its BaseType is the mapped class.
            // Only one level is stepped up.
            if(result.FullName.Contains("System.Data.Entity.DynamicProxies"))
                result = result.BaseType;
            return result;
        }
        
        /// <summary>
        /// A null entity throws at the ObjectState read.
        /// </summary>
        public static bool IsNewEntity(BaseEntity entity)
        {
            bool result = false;
            if (entity.ObjectState == EnterpriseFramework.BaseArchitect.DDD.Common.StateFull.ObjectState.New)
                result = true;
            return result;
        }
    }
}
