/*
 * Class address that adds a property list and a settable EntityManipulationOperation flags value.
 */
using System.Collections.Generic;

namespace EnterpriseFramework.Security.Registry
{
    public interface IEntityClassAddress: IClassAddress
    {
        IList<EntityClassProperty> Properties { get;}
        EntityManipulationOperation Operation { get; set; }
    }
}
