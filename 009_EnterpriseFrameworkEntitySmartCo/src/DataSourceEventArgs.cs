/*
 * Has the same shape as the cancelable row arguments: a settable row plus the inherited Cancel
 * flag, so handlers of this event can also request cancellation.
 */
using System.ComponentModel;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public class DataSourceEventArgs : CancelEventArgs
    {
        public DataSourceEventArgs(BindableDTO currentRow)
        {
            this.Row = currentRow;
        }

        public BindableDTO Row { get; set; }
    }    

    public delegate void DataSourceEventHandler(object sender, DataSourceEventArgs args);
}
