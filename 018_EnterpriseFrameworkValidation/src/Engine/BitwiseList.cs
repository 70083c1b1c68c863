/*
 * Accumulates a running boolean from bits added one at a time, folding each new bit in with AND,
 * OR or XOR and keeping every bit in order in Collection. The first bit becomes the result as is.
 */
using System.Collections.Generic;

namespace EnterpriseFramework.Validation.Engine
{
    public class BitwiseList
    {
        /// <summary>
        /// Null until the first bit is added, so BooleanResult reports false for an empty list.
        /// </summary>
        private bool? _result = null;
        private List<bool> _list = new List<bool>();

        public IList<bool> Collection
        {
            get { return _list; }
        }

        public void AndAdd(bool bit)
        {
            _list.Add(bit);
            if (!_result.HasValue)
                _result = bit;
            else
                _result = bit && _result.Value;
        }

        public void OrAdd(bool bit)
        {
            _list.Add(bit);
            if (!_result.HasValue)
                _result = bit;
            else
                _result = bit || _result.Value;
        }

        public void XorAdd(bool bit)
        {
            _list.Add(bit);
            if (!_result.HasValue)
                _result = bit;
            else
                _result = _result ^ bit;
        }

        public bool BooleanResult
        {
            get
            {
                return _result.HasValue ? _result.Value : false;
            }
        }
    }
}
