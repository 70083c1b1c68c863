using System;

namespace MelroVan
{
    public interface IVariableContainer
    {
        void RegisterVariable(string name, VariableData value);
        /// <summary>
        /// it means to update ,replace or create if not exists
        /// </summary>
        void RegisterVariable(VariableInfo[] variables);
        /// <summary>
        /// it considered removing all but those registered one by one such as all is still exist
        /// </summary>
        void RemoveAll();
        void Remove(string name);
        bool Exists(string name);
        string[] GetVariableList();
        int Count { get; }

        Type GetVariableType(string name);
        object GetVariableValue(string name);
        VariableData GetVariableData(string name);
        object this[string name] { get; }
        /// <summary>
        /// Handlers receive the changed variable's data in VariableDataChangedEventArgs.
        /// </summary>
        event EventHandler<VariableDataChangedEventArgs> ValueChanged;

        /// <summary>
        /// A RestorePoint taken for one name is later passed to RestoreTo to return that variable
        /// to its saved state.
        /// </summary>
        RestorePoint Backup(string name);
        void RestoreTo(RestorePoint point);
    }
}
