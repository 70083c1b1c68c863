/*
 * Presenter contract whose main data source is a SmartDataSource.
 */
using System;
using EnterpriseFramework.Entity.SmartCommon;

namespace Client
{
    public interface ISmartPresenter : IPresenterBase, IDisposable
    {
        SmartDataSource MainDS { get; }
    }
}
