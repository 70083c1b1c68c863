/*
 * Holds a list of ClassResourceDTO items, created empty by the constructor; the class has internal
 * visibility.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    class ClassResourceContainer
    {
        public ClassResourceContainer()
        {
            ClassResourceDTOLst = new List<ClassResourceDTO>();
        }
        public List<ClassResourceDTO> ClassResourceDTOLst { get; set; }
    }
}
