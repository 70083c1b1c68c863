/*
 * Scope variant that adds an owner actor, a delegator actor, a date and an optional ValidTo date,
 * each mapped by projection.
 */
using System;
using EnterpriseFramework.Entity.Projection;

namespace EnterpriseFramework.Security.Common.Data
{
    [Serializable]
    public class ScopeBehalf : Scope
    {
        [ProjectionMap]
        public Actor Owner { get; set; }

        [ProjectionMap]
        public Actor Delegator { get; set; }

        [ProjectionMap]
        public DateTime Date { get; set; }

        [ProjectionMap]
        public Nullable<DateTime> ValidTo { get; set; }
    }
}
