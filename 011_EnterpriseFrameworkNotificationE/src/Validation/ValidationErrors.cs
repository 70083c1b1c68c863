/*
 * Single list that validators write into through IValidationManager and callers read through
 * IValidationErrors, with Clear and Count for the owning validator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EnterpriseFramework.Notification.EventMessage.Validation
{
    /// <summary>
    /// Holds the error and errors that have occurred during validation
    /// </summary>
    class ValidationErrors : IValidationErrors, IValidationManager
    {
        #region Members

        List<Exception> _list = new List<Exception>();

        #endregion

        #region IValidationManager Members

        public void AddException(Exception ex)
        {
            _list.Add(ex);
        }

        #endregion

        #region IValidationErrors Members

        public ReadOnlyCollection<Exception> Errors
        {
            get 
            {
                // The wrapper is built over the live list rather than a copy, so a collection
                // obtained earlier shows later additions and clears.
                return new ReadOnlyCollection<Exception>(_list);
            }
        }

        #endregion

        #region Internal Methods

        internal void Clear()
        {
            _list.Clear();
        }

        internal Int32 Count
        {
            get
            {
                return this._list.Count;
            }
        }

        #endregion
    }
}
