/*
 * Holds a list of TaskDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class TaskContainer
    {
        public TaskContainer()
        {
            TaskDTOLst = new List<TaskDTO>();
        }
        public List<TaskDTO> TaskDTOLst { get; set; }
    }
}
