/*
 * Holds a list of OperationDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class OperationContainer
    {
        public OperationContainer()
        {
            OperationDTOLst = new List<OperationDTO>();
        }
        public List<OperationDTO> OperationDTOLst { get; set; }
    }
}
