/*
 * Common presenter contract: save, edit, add, delete, draft, cancel, child and parent operations
 * each take an int depth, plus list loading, a change sensor, a read-only flag and a key filter.
 */
using System;
using EnterpriseFramework.Entity.Common.Base;

namespace Client
{
    public interface IPresenterBase : IDisposable
    {
        bool Save();
        void Edit(int depth);
        void AddNew(int depth);
        void Delete(int depth);
        void SaveDraft(int depth);
        void Cancel(int depth);
        void GetList();
        void AddChild(int depth);
        void AddToParent(int depth);
        IDataChangeSensor DataChangeSensor { get; }
        Common.DTO.DTOContainer GetThinList(object entityObjectId);
        bool ReadOnlyData { get; set; }
        long? EntityKeyFilterValue { get; set; }
    }
}
