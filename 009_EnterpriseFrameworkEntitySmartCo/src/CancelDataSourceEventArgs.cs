/*
 * Carries the data-source row an event concerns, together with the Cancel flag inherited from
 * CancelEventArgs, which starts false and which a handler can set to true.
 */
using System.ComponentModel;
using EnterpriseFramework.BaseArchitect.DDD.DL.Common;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public class CancelDataSourceEventArgs : CancelEventArgs
    {
        public CancelDataSourceEventArgs(BindableDTO currentRow)
        {
            this.Row = currentRow;
        }

        public BindableDTO Row { get; set; }
    }    

    public delegate void CancelDataSourceEventHandler(object sender, CancelDataSourceEventArgs args);
}
