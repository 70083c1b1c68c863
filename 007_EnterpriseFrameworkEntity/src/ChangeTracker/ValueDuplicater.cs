/*
 * Duplicate returns the very reference it receives; no copy is made.
 */
using System;

namespace EnterpriseFramework.Entity.ChangeTracker
{
    internal class ValueDuplicater
    { 
        internal Object Duplicate(Object value)
        { 
            return value;
        }

    }
}
