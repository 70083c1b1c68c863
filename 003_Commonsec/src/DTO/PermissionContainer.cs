/*
 * Declares two list holders, one for permissions and one for flattened permission results, each
 * list created empty by its constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class PermissionContainer
    {
        public PermissionContainer()
        { PermissionDTOLst = new List<PermissionDTO>(); }
        public List<PermissionDTO> PermissionDTOLst { get; set; }
    }

    public class PermissionResultContainer
    {
        public PermissionResultContainer()
        {
            PermissionResultDTOLst = new List<PermissionResultDTO>();
        }
        public List<PermissionResultDTO> PermissionResultDTOLst { get; set; }
    }
}
