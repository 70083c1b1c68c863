/*
 * Orders BindableDTO objects by a property named by a PropertyDescriptor, ascending or descending,
 * for sorting bound lists. Compare reads both values by reflection on each object's runtime type
 * and passes them to CompareAscending, whose result descending order negates. Nulls come before
 * other values, IComparable values compare themselves, and others fall back to equality and then
 * string comparison.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

namespace EnterpriseFramework.Entity.SmartCommon
{
    internal  class PropertyComparer : IComparer<BindableDTO>
    {
        private PropertyDescriptor _property;

        private ListSortDirection _direction;
        
        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            _property = property;
            _direction = direction;
        }

        /// <summary>
        /// Only the descriptor's Name is used; values come from the CLR property, not from the
        /// descriptor's GetValue.
        /// </summary>
        public int Compare(BindableDTO xWord, BindableDTO yWord)
        {
            object xValue = GetPropertyValue(xWord, _property.Name);
            object yValue = GetPropertyValue(yWord, _property.Name);

            if (_direction == ListSortDirection.Ascending)
            {
                return CompareAscending(xValue, yValue);
            }
            else
            {
                return CompareDescending(xValue, yValue);
            }
        }

        public bool Equals(BindableDTO xWord, BindableDTO yWord)
        {
            return xWord.Equals(yWord);
        }

        public int GetHashCode(BindableDTO obj)
        {
            return obj.GetHashCode();
        }

        private int CompareAscending(object xValue, object yValue)
        {
            // With null against "a" the result is -1, so nulls sort first ascending and last
            // descending.
            if (xValue == null && yValue == null) return 0;
            if (xValue == null) return -1;
            if (yValue == null) return 1;

            int result;

            if (xValue is IComparable)
            {
                // For 3 against 5 this gives a negative value; descending negates it to positive.
                result = ((IComparable)xValue).CompareTo(yValue);
            }
            else if (xValue.Equals(yValue))
            {
                result = 0;
            }
            else result = xValue.ToString().CompareTo(yValue.ToString());

            return result;
        }

        private int CompareDescending(object xValue, object yValue)
        {
            return CompareAscending(xValue, yValue) * -1;
        }

        private object GetPropertyValue(BindableDTO value, string property)
        {
            // GetProperty here searches public properties only.
            return value.GetType().GetProperty(property).GetValue(value, null);
        }
    }
}
