/*
 * Holds a list of GroupDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
   public  class GroupContainer
    {
       public GroupContainer()
       {
           GroupDTOLst = new List<GroupDTO>();
       }
       public List<GroupDTO> GroupDTOLst { get; set; }
    }
}
