/*
 * Wraps a list of ActorDTO items; the constructor starts it empty rather than null.
 */
using System.Collections.Generic;

namespace Common.sec.DTO
{
    public class ActorContainer
    {
        public ActorContainer()
        {
            ActorDTOLst = new List<ActorDTO>();
        }

        #region Prop

        public List<ActorDTO> ActorDTOLst { get; set; }

        #endregion
    }
}
