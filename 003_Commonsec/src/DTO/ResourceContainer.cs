/*
 * Holds a list of ResourceDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class ResourceContainer
    {
        public ResourceContainer()
        {
            ResourceDTOLst = new List<ResourceDTO>();
        }
        public List<ResourceDTO> ResourceDTOLst { get; set; }
    }
}
