/*
 * Holds a list of UserDTO items, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class UserContainer
    {
        public UserContainer()
        {
            UserDTOLst = new List<UserDTO>();
        }
        public List<UserDTO> UserDTOLst { get; set; }
    }
}
