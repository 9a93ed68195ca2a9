/*
 * Orders items of type T by the value of one property, as a bound list needs when sorting by a
 * column. The constructor picks Comparer<P>.Default for the property's type P through reflection
 * and stores the direction as a sign. Compare reads both values through the descriptor and
 * multiplies the comparer's result by that sign. SetPropertyAndDirection lets one instance be
 * reused for another property and direction.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Lists
{
    public class PropertyComparer<T> : IComparer<T>
    {
        #region Variables

        private IComparer comparer;

        #endregion

        #region Initialization and constructor

        private PropertyDescriptor propertyDescriptor;
        private int reverse;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            propertyDescriptor = property;
            Type comparerForPropertyType = typeof(Comparer<>).MakeGenericType(property.PropertyType);
            // Calls the static Default getter on the closed Comparer type; the non-generic
            // IComparer view accepts the boxed values that GetValue returns.
            comparer = (IComparer)comparerForPropertyType.InvokeMember("Default", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null, null, null);
            SetListSortDirection(direction);
        }

        #endregion

        #region Methods

        public int Compare(T x, T y)
        {
            return reverse * comparer.Compare(propertyDescriptor.GetValue(x), propertyDescriptor.GetValue(y));
        }

        private void SetPropertyDescriptor(PropertyDescriptor descriptor)
        {
            propertyDescriptor = descriptor;
            // A property of another type needs the comparer for that type.
            comparer = (IComparer)typeof(Comparer<>).MakeGenericType(descriptor.PropertyType).InvokeMember("Default", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null, null, null);
        }

        private void SetListSortDirection(ListSortDirection direction)
        {
            // +1 keeps the comparer's order and -1 flips it: a raw result of 3 becomes -3 when
            // descending.
            reverse = direction == ListSortDirection.Ascending ? 1 : -1;
        }

        public void SetPropertyAndDirection(PropertyDescriptor descriptor, ListSortDirection direction)
        {
            SetPropertyDescriptor(descriptor);
            SetListSortDirection(direction);
        }

        #endregion
    }
}
