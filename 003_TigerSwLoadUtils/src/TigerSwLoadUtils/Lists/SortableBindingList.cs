/*
 * Lets a bound grid sort the list in place. ApplySortCore reorders the wrapped items by one
 * property and records the property and direction that the Core getters report, then raises a
 * reset so bound views reload.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Lists
{
    /// <summary>
    /// A BindingList that a bound DataGridView can sort by any property, through PropertyComparer.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        #region Variables

        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection = ListSortDirection.Ascending;

        #endregion

        #region Sorting

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return isSorted; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return sortDirection; }
        }

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            // List<T>.Sort is not stable, so equal values may change places.
            List<T> items = (List<T>)Items;
            // The cast holds because the list is only built by the parameterless constructor,
            // whose inner store is a List<T>. Sorting that store directly reorders items without
            // raising any per-item events.
            items.Sort(new PropertyComparer<T>(property, direction));

            sortProperty = property;
            sortDirection = direction;
            isSorted = true;
            // A single Reset replaces the per-item notifications, so bound controls reread every
            // row.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Only the flags change: the items keep their sorted order and no ListChanged is
            // raised.
            isSorted = false;
            sortProperty = null;
        }

        #endregion
    }
}
