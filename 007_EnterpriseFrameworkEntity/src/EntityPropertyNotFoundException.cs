/*
 * Exception for a property lookup that failed, carrying the missing property's name in
 * PropertyName.
 */
using System;

namespace EnterpriseFramework.Entity
{

    [Serializable]
    public class EntityPropertyNotFoundException : System.Data.EntityException
    {
        public EntityPropertyNotFoundException(string name)
        {
            PropertyName = name;
        }

        public string PropertyName { set; get; }
    }
}
