/*
 * Holds the parts of a request in insertion order and lets each subclass refuse a second part of
 * one kind through ValidateDuplication, which AddPart calls before storing; lookups match a part's
 * exact runtime type.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace EnterpriseFramework.Notification.Builder
    {
    public abstract class BuildPartCollection<IPART> : IEnumerable
        {            

        public void AddPart(IPART part)
        {
            // Runs before the Add, so a rejected part is never stored.
            ValidateDuplication(part);
            _list.Add(part);
        }

        protected abstract void ValidateDuplication(IPART part);

        protected Exception CreateDuplicateException(string name)
        {
            return new BuildPartException(string.Format("{0} is already set.", name));
        }

        public void Clear()
        {
            _list.Clear();
        }

        public bool Remove(IPART part)
        {
            return _list.Remove(part);
        }

        public IPART FindPart( Type type)
            {
            foreach(IPART part in _list)
                {
                // Exact type comparison: a subclass of the requested type does not match, and the
                // first match in insertion order wins.
                if(part.GetType() == type )
                    return part;
                }

            // Yields null for the interface part types used here, which callers test for to mean
            // absent.
            return default(IPART);
            }
        #region Impletemetation of IEnumerable
        public IEnumerator GetEnumerator()
            {
            return _list.GetEnumerator();
            }
        #endregion
        private List<IPART> _list = new List<IPART>();
        }

    public class BuildPartException : Exception
        {
        public BuildPartException(string msg) : this(msg,null)
            {
            }

        public BuildPartException(string msg, Exception ex) : base(msg, ex)
            {
            }
        }
    }
