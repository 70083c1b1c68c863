/*
 * Holds a list of RoleDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class RoleContainer
    {
        public RoleContainer()
        {
            RoleDTOLst = new List<RoleDTO>();
        }
        public List<RoleDTO> RoleDTOLst { get; set; }
    }
}
