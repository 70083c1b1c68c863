/*
 * Serializable map from names to VariableData, with lookup by name or by enumeration position and
 * a snapshot of all names.
 */
using System.Collections.Generic;

namespace MelroVan
{
    [System.Serializable]
    internal sealed class VariableCollection
    {
        private Dictionary<string, VariableData> _parameters;

        internal VariableCollection()
        {
            _parameters = new Dictionary<string, VariableData>();
        }

        internal void Clear()
        {
            _parameters.Clear();
        }

        internal bool Contains(string name)
        {
            return _parameters.ContainsKey(name);
        }

        internal int Count
        {
            get { return _parameters.Count; }
        }

        internal VariableData this[string name]
        {
            // A missing name throws KeyNotFoundException, so check Contains first.
            get { return _parameters[name]; }
            set
            {
                // Assigning null removes the entry instead of storing null, so a name never maps
                // to null.
                if (value == null)
                {
                    _parameters.Remove(name);
                }
                else
                {
                    _parameters[name] = value;
                }
            }
        }

        internal VariableData this[int index]
        {
            get
            {
                // Walks the dictionary in enumeration order until it reaches the index-th entry,
                // so each call costs up to Count steps. An index below 0, or at least Count, gives
                // null.
                int i = 0;
                foreach (KeyValuePair<string, VariableData> pair in _parameters)
                {
                    if (i == index)
                        return this[pair.Key];
                    ++i;
                }
                return null;
            }
        }

        internal string[] GetAllVariableNames()
        {
            List<string> lst = new List<string>();
            foreach (KeyValuePair<string, VariableData> pair in _parameters)
            {
                lst.Add(pair.Key);
            }
            return lst.ToArray();
        }
    }
}
