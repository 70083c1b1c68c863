/*
 * VariableData tagged with a name; ToString gives "name: value", for example "x: 5" or "x:
 * (null)".
 */
using System;

namespace MelroVan
{
    [Serializable]
    public class VariableInfo : VariableData
    {
        private string _name;

        public VariableInfo(string name, VariableData data)
            : base(data.Value, data.Type)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}", _name, base.ToString());
        }
    }
}
