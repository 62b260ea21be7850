using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace UICommon
{
    /// <summary>
    /// A binding list that sorts, so a grid bound to it can sort by a column.
    /// </summary>
    public class BindingListView<T> : BindingList<T>
    {
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;

        public BindingListView()
        {
        }

        /// <summary>Copies the items; the list passed in is not changed by sorting.</summary>
        public BindingListView(IList<T> list) : base(new List<T>(list))
        {
        }

        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore => _isSorted;

        protected override ListSortDirection SortDirectionCore => _sortDirection;

        protected override PropertyDescriptor SortPropertyCore => _sortProperty;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            var sign = direction == ListSortDirection.Ascending ? 1 : -1;
            ((List<T>)Items).Sort((x, y) => sign * Compare(prop.GetValue(x), prop.GetValue(y)));
            _sortProperty = prop;
            _sortDirection = direction;
            _isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            _isSorted = false;
            _sortProperty = null;
        }

        /// <summary>
        /// Nulls first; values that cannot compare themselves (images) compare by their text.
        /// </summary>
        private static int Compare(object x, object y)
        {
            if (x == null || y == null)
                return x == null ? (y == null ? 0 : -1) : 1;
            if (x is IComparable && x.GetType() == y.GetType())
                return Comparer.Default.Compare(x, y);
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }
    }
}
