/*
 * Holds a list of ResourceMemberDTO items, created empty by the constructor; the class has
 * internal visibility.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    class ResourceMemberContainer
    {
        public ResourceMemberContainer()
        {
            ResourceMemberDTOLst = new List<ResourceMemberDTO>();
        }
        public List<ResourceMemberDTO> ResourceMemberDTOLst { get; set; }
    }
}
