/*
 * Holds a list of ApplicationDTO items; the constructor creates it empty, so it is non-null until
 * reassigned.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class ApplicationContainer
    {
        public ApplicationContainer()
        {
            ApplicationDTOLst = new List<ApplicationDTO>();
        }
        public List<ApplicationDTO> ApplicationDTOLst { get; set; }
    }
}
