/*
 * Contract for rows with a settable gnr_Person_IdModifier and ModifyTime.
 */
using System;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common
{
    public interface ITrackableRow
    {
        long gnr_Person_IdModifier { get; set; }
        DateTime ModifyTime { get; set; }
    }
}
