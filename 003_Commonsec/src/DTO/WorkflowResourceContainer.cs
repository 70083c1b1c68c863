/*
 * Internal holder for a list of workflow resource DTOs; the constructor creates an empty list, so
 * the property is not null unless a caller sets it.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    internal class WorkflowResourceContainer
    {
        public WorkflowResourceContainer()
        {
            this.WorkflowResourceDTOLst = new List<WorkflowResourceDTO>();

        }
    
        public List<WorkflowResourceDTO> WorkflowResourceDTOLst { get; set; }

    }
}
