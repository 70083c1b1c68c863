/*
 * Holds a list of UsecaseResourceDTO items, created empty by the constructor; the class has
 * internal visibility.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    class UsecaseResourceContainer
    {
        public UsecaseResourceContainer()
        {
            UsecaseResourceDTOLst = new List<UsecaseResourceDTO>();
        }
        public List<UsecaseResourceDTO> UsecaseResourceDTOLst { get; set; }
    }
}
