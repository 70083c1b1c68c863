/*
 * Holds a list of RuleDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class RuleContainer
    {
        public RuleContainer()
        {
            RuleDTOLst = new List<RuleDTO>();
        }
        public List<RuleDTO> RuleDTOLst { get; set; }
    }
}
