/*
 * Holds a list of ScopeDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class ScopeContainer
    {
        public ScopeContainer()
        {
            ScopeDTOLst = new List<ScopeDTO>();
        }
        public List<ScopeDTO> ScopeDTOLst { get; set; }
    }
}
