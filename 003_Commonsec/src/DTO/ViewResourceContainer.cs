/*
 * Holds a list of ViewResourceDTO items, created empty by the constructor; the class has internal
 * visibility.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    class ViewResourceContainer
    {
        public ViewResourceContainer()
        {
            ViewResourceDTOLst = new List<ViewResourceDTO>();
        }
        public List<ViewResourceDTO> ViewResourceDTOLst { get; set; }
    }
}
