using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Lists
{
    /// <summary>
    /// This generic comparer is meant to sort the generic bindlings list
    /// based on a generic property descriptor. The property is set in the
    /// constructor.
    /// </summary>
    /// <typeparam name="T">This is the type of the objects that are in
    /// the list that needs to be compared</typeparam>
    public class PropertyComparer<T> : IComparer<T>
    {
        private IComparer comparer;

        private PropertyDescriptor propertyDescriptor;
        private int reverse;
        
        /// <summary>
        /// Class constructor. Initializes the comparer
        /// </summary>
        /// <param name="property">The property to compare on</param>
        /// <param name="direction">The direction of the sort</param>
        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            propertyDescriptor = property;
            // The property type is known only at run time, so Comparer<PropertyType>.Default is
            // fetched by reflection. An int property gives Comparer<int>.Default, used here
            // through the non-generic IComparer with boxed values.
            Type comparerForPropertyType = typeof(Comparer<>).MakeGenericType(property.PropertyType);
            // Comparer<T>.Default implements IComparer, so the cast holds. A property type without
            // IComparable fails only when Compare runs.
            comparer = (IComparer)comparerForPropertyType.InvokeMember(
             "Default",
             System.Reflection.BindingFlags.Static |
             System.Reflection.BindingFlags.Public |
             System.Reflection.BindingFlags.GetProperty,
             null,
             null,
             null
             );
            SetListSortDirection(direction);
        }
        #region IComparer<T> Members
        
        /// <summary>
        /// Compares two generic fields based on the descriptor and the
        /// direction
        /// </summary>
        /// <param name="x">The first field to compare</param>
        /// <param name="y">The field to compare to</param>
        /// <returns>-1, 0 or 1</returns>
        public int Compare(T x, T y)
        {
            // The sign is flipped for Descending. The inner comparer may return any magnitude, not
            // just -1, 0 or 1.
            return reverse * comparer.Compare(propertyDescriptor.GetValue(x), propertyDescriptor.GetValue(y));
        }
        
        /// <summary>
        /// Sets the descriptor that is going to determine the field
        /// to compare on
        /// </summary>
        /// <param name="descriptor">The descriptor</param>
        private void SetPropertyDescriptor(PropertyDescriptor descriptor)
        {
            // The inner comparer is built again for the new descriptor's PropertyType.
            propertyDescriptor = descriptor;
            comparer = (IComparer)typeof(Comparer<>).MakeGenericType(descriptor.PropertyType).InvokeMember("Default", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty, null, null, null);
        }

        /// <summary>
        /// Sets the direction of the sort
        /// </summary>
        /// <param name="direction">The direction</param>
        private void SetListSortDirection(ListSortDirection direction)
        {
            // Always 1 or -1; any value other than Ascending sorts descending.
            reverse = direction == ListSortDirection.Ascending ? 1 : -1;
        }
        
        /// <summary>
        /// Sets both the class member variable equal to the paraments passed
        /// </summary>
        /// <param name="descriptor">the new descriptor that will be used
        /// for comparison</param>
        /// <param name="direction">The new direction of the sort</param>
        public void SetPropertyAndDirection(PropertyDescriptor descriptor, ListSortDirection direction)
        {
            this.SetPropertyDescriptor(descriptor);
            this.SetListSortDirection(direction);
        }
    
        #endregion
    }
}
