/*
 * Orders BindableEntity instances by one property, read by the descriptor's name through
 * BindableEntity.GetPropertyValue. Descending order negates the ascending result. Equals and
 * GetHashCode pass through to the entities themselves.
 */
namespace EnterpriseFramework.Entity.Synchronization
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    internal class PropertyComparer : IComparer<BindableEntity>
    {
        private ListSortDirection _direction;
        private PropertyDescriptor _property;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            this._property = property;
            this._direction = direction;
        }

        /// <summary>
        /// Nulls sort first, and two nulls are equal. A comparable x decides through its own
        /// CompareTo, so mixing types such as an int and a string throws ArgumentException.
        /// Otherwise, equal values give 0, a null y sorts after x, and all other values are
        /// compared by their ToString text.
        /// </summary>
        private int CompareAscending(object xValue, object yValue)
        {
            if ((xValue == null) && (yValue == null))
            {
                return 0;
            }
            if (xValue == null)
            {
                return -1;
            }
            if (xValue is IComparable)
            {
                return ((IComparable) xValue).CompareTo(yValue);
            }
            if (xValue.Equals(yValue))
            {
                return 0;
            }
            if (yValue == null)
            {
                return 1;
            }
            return xValue.ToString().CompareTo(yValue.ToString());
        }

        private int CompareDescending(object xValue, object yValue)
        {
            // Example: x = 3 and y = 5 give a negative ascending result and a positive descending
            // one.
            return (this.CompareAscending(xValue, yValue) * -1);
        }

        public int Compare(BindableEntity xWord, BindableEntity yWord)
        {
            object xValue = this.GetPropertyValue(xWord, this._property.Name);
            object yValue = this.GetPropertyValue(yWord, this._property.Name);
            if (this._direction == ListSortDirection.Ascending)
            {
                return this.CompareAscending(xValue, yValue);
            }
            return this.CompareDescending(xValue, yValue);
        }

        public bool Equals(BindableEntity xWord, BindableEntity yWord)
        {
            return xWord.Equals(yWord);
        }

        private object GetPropertyValue(BindableEntity value, string property)
        {
            return value.GetPropertyValue(property);
        }

        public int GetHashCode(BindableEntity obj)
        {
            return obj.GetHashCode();
        }
    }
}
