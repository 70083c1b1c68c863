/*
 * Holds a list of OfficeDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class OfficeContainer
    {
        public OfficeContainer()
        {
            OfficeDTOLst = new List<OfficeDTO>();
        }
        public List<OfficeDTO> OfficeDTOLst { get; set; }
    }
}
