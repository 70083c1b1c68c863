/*
 * Contract that returns a list of entity filter descriptors for a given string parameter.
 */
using System.Collections.Generic;

namespace Common.Work
{
    public interface IClassViewFilterDescriptor
    {
        List<EntityFilterDescriptor> GetEntityFilterDescriptor(string param);
    }
}
