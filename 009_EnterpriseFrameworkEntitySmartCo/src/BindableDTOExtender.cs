#region Using Directives

using System;
using System.Linq;

using EnterpriseFramework.Entity.Common.Base;

#endregion

namespace EnterpriseFramework.Entity.SmartCommon
{

    /// <summary>
    /// This is to extend the rule provider. It is used in the projected enheritance
    /// </summary>
    [Serializable]
    public class BindableDTOExtender
    {
        /// <summary>
        /// Signature of the public callback that receives each state change from the provider.
        /// </summary>
        public delegate void ExtenderStateChangedHandler(ExtendedEventArgs arg);
        internal event EventHandler ExtenderAdded;
        internal event EventHandler ExtenderRemoved;

        internal void OnStateChanged(EntityState state, BindableDTO masterRow)
        {
            // Does nothing if no callback has been assigned to extender_ExtenderAdded.
            ExtenderStateChangedHandler handler = extender_ExtenderAdded;
            if (handler != null)
                handler(new ExtendedEventArgs(state, masterRow));
        }

        private IObjectPropertyProvider _provider;
        public ExtenderStateChangedHandler extender_ExtenderAdded;

        public void Register(IObjectPropertyProvider provider, BindableDTO bindableRow, BindableDTO masterRow)
        {
            // The provider is replaced only when it differs, but MasterRow is always reassigned.
            if (_provider == null || !_provider.Equals(provider))
                this._provider = provider;

            // The provider needs its master row before any tracked write, because seState reads
            // MasterRow.Key.
            _provider.MasterRow = masterRow;
            // The row hears of every attribute's state changes, whichever model it holds.
            // Attributes without a stored value get the row's default model, which seState needs.
            var handler = _provider as AttributeExtendHandler;
            if (handler != null)
            {
                handler.BindableRow = bindableRow;
                foreach (var property in handler.GetAllProperties().Where(p => p.ExtenderObjectModel == null))
                    handler.RegisteDefaultExtenderObjectModel(bindableRow, property.Name);
            }
            if (ExtenderAdded != null)
                ExtenderAdded(this, EventArgs.Empty);
        }

        public IObjectPropertyProvider ExtenderProvider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        public void Unregister()
        {
            // After this, MasterRow cannot be set through this extender until Register is called
            // again.
            _provider = null;
            if (ExtenderRemoved != null)
                ExtenderRemoved(this, EventArgs.Empty);
        }
    }


    /// <summary>
    /// Carries the new state and the master row to state-change listeners.
    /// </summary>
    public class ExtendedEventArgs : EventArgs
    {
        public ExtendedEventArgs(EntityState state, BindableDTO masterRow)
        {
            State = state;
            MasterRow = masterRow;
        }

        public EntityState State { get; private set; }

        public BindableDTO MasterRow { get; private set; }
    }
}
