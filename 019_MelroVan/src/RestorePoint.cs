/*
 * Named, serializable snapshot of variables whose only constructor is internal.
 */
using System;

namespace MelroVan
{
    /// <summary>
    /// Defines a restore point for IVariableContainer.
    /// </summary>
    [Serializable]
    public class RestorePoint
    {
        private string _name;
        private VariableInfo[] _vars;

        internal RestorePoint(string stateName, VariableInfo[] vars)
        {
            _name = stateName;
            _vars = vars;
        }

        /// <summary>
        /// Returns the stored array itself, so changes made to its elements show up in the restore
        /// point.
        /// </summary>
        public VariableInfo[] Variables
        {
            get { return _vars; }
        }

        public string StateName
        {
            get { return _name; }
        }
    }
}
