using System;

namespace MelroVan
{
    /// <summary>
    /// A class that used for manage the variable dictionary, access the variable and notify when
    /// variable's value is changed
    /// </summary>
    public class VariableContainer : MarshalByRefObject, IVariableContainer, IVariableInternalExtension
    {
        /// <summary>
        /// Raised after a value change with the old and new values.
        /// </summary>
        public event EventHandler<VariableDataChangedEventArgs> ValueChanged;
        private VariableCollection _current;

        public VariableContainer()
        {
            _current = new VariableCollection();
        }

        public object this[string name]
        {
            get
            {
                // Throws or fails if the name is not registered; the setter likewise requires an
                // existing variable.
                return _current[name].Value;
            }
            set
            {
                setVariableValueAndRaise(name, value);
            }
        }

        public int Count
        {
            get { return _current.Count; }
        }
        
        /// <summary>
        /// When the variable value is changed
        /// </summary>
        /// <param name="name"></param>
        /// <param name="oldVal"></param>
        /// <param name="newVal"></param>
        private void OnValueChanged(string name, object oldVal, object newVal)
        {
            if (ValueChanged != null)
                ValueChanged(this, new VariableDataChangedEventArgs(name, oldVal, newVal));
        }

        #region IVariableContainer Members

        /// <summary>
        /// Test whether a variable is exist or not
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Exists(string name)
        {
            return _current.Contains(name);
        }

        /// <summary>
        /// Get VariableData
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public VariableData GetVariableData(string name)
        {
            return _current[name];
        }

        /// <summary>
        /// Get the type of the value of the specified variable (this method is useful when value is null, easy printing
        /// the name of the specified type).
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Type GetVariableType(string name)
        {
            return _current[name].Type;
        }

        /// <summary>
        /// Get all variable's names
        /// </summary>
        /// <returns></returns>
        public string[] GetVariableList()
        {
            return _current.GetAllVariableNames();
        }

        /// <summary>
        /// Register a new variable
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void RegisterVariable(string name, VariableData value)
        {
            // Replaces an existing registration without raising ValueChanged.
            _current[name] = value;
        }

        /// <summary>
        /// Register a set of variables
        /// </summary>
        /// <param name="variables"></param>
        public void RegisterVariable(VariableInfo[] variables)
        {
            if (variables == null) throw new ArgumentNullException("variables");
            foreach (var variable in variables)
            {
                RegisterVariable(variable.Name, variable);
            }
        }

        /// <summary>
        /// Remove a variable
        /// </summary>
        /// <param name="name"></param>
        public void Remove(string name)
        {
            // Stores null under the name instead of removing the key, so Exists and Count
            // behaviour depend on VariableCollection.
            _current[name] = null;
        }

        /// <summary>
        /// Remove all variables
        /// </summary>
        public void RemoveAll()
        {
            _current.Clear();
        }

        /// <summary>
        /// Get Variable Value
        /// </summary>
        /// <param name="name">Specified Variable Name</param>
        /// <returns>VariableData Value</returns>
        public object GetVariableValue(string name)
        {
            return _current[name].Value;
        }
        #endregion

        #region VariableContainer Functions

        /// <summary>
        /// The stored VariableData is mutated in place, so references handed out earlier see the
        /// new value.
        /// </summary>
        private void setVariableValueAndRaise(string name, object value)
        {
            //get old value
            VariableData oldData = _current[name];
            object oldVal = oldData.Value;

            //set new value
            oldData.Value = value;

            //raise changed event
            OnValueChanged(name, oldVal, value);
        }
        #endregion
        
        #region IVariableContainer Members

        /// <summary>
        /// Backup the specified variables
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public RestorePoint Backup(string name)
        {
            return BackupManagerUtil.Backup(this, name);
        }

        /// <summary>
        /// Restore the variables
        /// </summary>
        /// <param name="point"></param>
        public void RestoreTo(RestorePoint point)
        {
            BackupManagerUtil.Restore(this, point);
        }

        #endregion

        #region IVariableInternalExtension Members

        object IVariableInternalExtension.CallMethod(string method)
        {
            return ExpEval.Default.Compute(this, method);
        }

        /// <summary>
        /// For "a.b.c" the object at "a.b" is evaluated and its property c is set; a name without
        /// '.' is set directly.
        /// </summary>
        void IVariableInternalExtension.SetVariableValue(string name, string path, object value)
        {
            //if the path has '.' operator in it, then we should evaluate the expression
            string fullPath = string.IsNullOrEmpty(path) ? name : name + '.' + path;
            // A dot at index 0 is not treated as a path, so such names take the direct-set branch.
            if (fullPath.IndexOf('.') > 0)
            {
                string[] spt = fullPath.Split('.');
                fullPath = string.Join(".", spt, 0, spt.Length - 1);
                string prop = spt[spt.Length - 1];
                object obj = ExpEval.Default.Compute(this, fullPath);
                if (obj == null) throw new MelroVanException(string.Format("Property {0} is null for the variable {1}", fullPath, name));
                // Only public instance properties are found, so fields cannot be set through a
                // path.
                System.Reflection.PropertyInfo finfo = obj.GetType().GetProperty(prop);
                if (finfo == null) throw new MelroVanException(string.Format("Property {0} does not exist in {1}", fullPath, name));
                // Captured before the property is set, though both it and the current entry are
                // the same VariableData instance.
                VariableData oldData = _current[name];
                finfo.SetValue(obj, value, null);
                // Unlike the direct path, the event receives VariableData objects rather than the
                // raw old and new values.
                this.OnValueChanged(name, oldData, _current[name]);
            }
            else
            {
                setVariableValueAndRaise(name, value);
            }
        }

        #endregion
    }
}
