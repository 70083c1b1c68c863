/*
 * Holds a list of ScopeBehalfDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class ScopeBehalfContainer
    {
        public ScopeBehalfContainer()
        {
            ScopeBehalfDTOLst = new List<ScopeBehalfDTO>();
        }
        public List<ScopeBehalfDTO> ScopeBehalfDTOLst { get; set; }
    }
}
