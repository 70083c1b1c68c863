/*
 * Holds a list of ViewDefinitionDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class ViewDefinitionContainer
    {
        public ViewDefinitionContainer()
        {
            ViewDefinitionDTOLst = new List<ViewDefinitionDTO>();
        }
        public List<ViewDefinitionDTO> ViewDefinitionDTOLst { get; set; }
    }
}
