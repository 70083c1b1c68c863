/*
 * ObservableCollection that ignores duplicate items and clears by removing items one at a time.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace EnterpriseFramework.BaseArchitect.DDD.DL.Common.DomainObject
{
    public class FixupCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Works on a copy and removes each item separately, raising one Remove notification per
        /// item instead of a single Reset.
        /// </summary>
        protected override void ClearItems()
        {
            new List<T>(this).ForEach(t => Remove(t));
        }

        protected override void InsertItem(int index, T item)
        {
            if (!this.Contains(item))
            {
                base.InsertItem(index, item);
            }
        }
    }
}
