/*
 * Presenter contract whose main data source is a synchronization DataSource.
 */
using System;
using EnterpriseFramework.Entity.Synchronization;

namespace Client
{
    public interface IPresenter : IPresenterBase, IDisposable
    {
        DataSource MainDS { get; }
    }
}
