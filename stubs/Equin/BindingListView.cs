// Stand-in for the Equin.ApplicationFramework library (not served by any registry), written from
// the callers in this tree: BindingListView<T> is a sorted and filtered view over a source list,
// bindable (IBindingListView) to a BindingSource or grid. The view lists the source's items
// themselves; Refresh rebuilds it from the source, keeping the filter and sort.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Equin.ApplicationFramework
{
    public class BindingListView<T> : IBindingListView
    {
        private IList _source;
        private List<T> _view = new List<T>();
        private Predicate<T> _filter;
        private Comparison<T> _sort;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        public BindingListView(IList list)
        {
            DataSource = list;
        }

        public event ListChangedEventHandler ListChanged;

        /// <summary>The source list; setting it rebuilds the view.</summary>
        public IList DataSource
        {
            get { return _source; }
            set { _source = value; Refresh(); }
        }

        public T this[int index] => _view[index];

        object IList.this[int index]
        {
            get { return _view[index]; }
            set { throw new NotSupportedException(); }
        }

        public int Count => _view.Count;

        /// <summary>Rebuilds the view from the source: the items the filter keeps, in sort order.</summary>
        public void Refresh()
        {
            IEnumerable<T> items = _source == null ? Enumerable.Empty<T>() : _source.Cast<T>();
            _view = _filter == null ? items.ToList() : items.Where(i => _filter(i)).ToList();
            if (_sort != null)
            {
                // A stable sort: equal items keep their source order.
                _view = _view.Select((item, i) => new { item, i })
                    .OrderBy(x => x.item, Comparer<T>.Create(_sort)).ThenBy(x => x.i)
                    .Select(x => x.item).ToList();
            }
            ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        public void ApplyFilter(Predicate<T> includeItem)
        {
            _filter = includeItem ?? throw new ArgumentNullException(nameof(includeItem));
            Refresh();
        }

        public void RemoveFilter()
        {
            _filter = null;
            Refresh();
        }

        public void ApplySort(Comparison<T> comparison)
        {
            _sort = comparison ?? throw new ArgumentNullException(nameof(comparison));
            _sortProperty = null;
            Refresh();
        }

        /// <summary>Sorts by a property of the items, as a grid does on a column header click.</summary>
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            int sign = direction == ListSortDirection.Ascending ? 1 : -1;
            _sort = (a, b) => sign * Comparer.Default.Compare(property.GetValue(a), property.GetValue(b));
            _sortProperty = property;
            _sortDirection = direction;
            Refresh();
        }

        public void RemoveSort()
        {
            _sort = null;
            _sortProperty = null;
            Refresh();
        }

        public bool IsSorted => _sort != null;
        public PropertyDescriptor SortProperty => _sortProperty;
        public ListSortDirection SortDirection => _sortDirection;
        public bool SupportsSorting => true;
        public bool SupportsChangeNotification => true;
        public bool SupportsFiltering => false;
        public bool SupportsAdvancedSorting => false;
        public bool SupportsSearching => false;
        public bool AllowEdit => true;
        public bool AllowNew => false;
        public bool AllowRemove => false;
        public bool IsReadOnly => true;
        public bool IsFixedSize => true;
        public bool IsSynchronized => false;
        public object SyncRoot => this;

        /// <summary>String filters are not supported; a BindingSource sets an empty one.</summary>
        public string Filter
        {
            get { return null; }
            set { if (!string.IsNullOrEmpty(value)) throw new NotSupportedException(); }
        }
        public ListSortDescriptionCollection SortDescriptions => null;
        public void ApplySort(ListSortDescriptionCollection sorts) { throw new NotSupportedException(); }

        public bool Contains(object value) => value is T item && _view.Contains(item);
        public int IndexOf(object value) => value is T item ? _view.IndexOf(item) : -1;
        public void CopyTo(Array array, int index) => ((ICollection)_view).CopyTo(array, index);
        public IEnumerator GetEnumerator() => _view.GetEnumerator();

        public int Add(object value) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public void Insert(int index, object value) { throw new NotSupportedException(); }
        public void Remove(object value) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }
        public object AddNew() { throw new NotSupportedException(); }
        public void AddIndex(PropertyDescriptor property) { }
        public void RemoveIndex(PropertyDescriptor property) { }
        public int Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }
    }
}
