/*
 * Declares one lookup that maps a long entity id to a list of long ids.
 */
namespace Common.sec.MenuOfficeSharing
{
    using System.Collections.Generic;

    public interface IMenuOfficeSharingInspector
    {
        IList<long> GetMenuSharing(long entityId);
    }
}
