/*
 * Holds an assembler's converted objects, and a flag telling PersistenceBox to read each object's
 * persist type from its own State.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace EnterpriseFramework.Entity.Common.Base
{
    public class AssemblerConvertionResult
    {
        public AssemblerConvertionResult()
        {
            Result = new List<object>();
        }

        public bool ForcePersistantState { get; set; }

        public IList<object> Result { get; set; }
    }
}
