using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace StandardUtilities
{
    /// <summary>
    /// An ObservableCollection that takes whole ranges with a single Reset notification, so a
    /// bound list reloads once instead of once per item.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Replaces the whole content with the items (none when null).
        /// </summary>
        public void ResetRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            Items.Clear();
            if (items != null)
            {
                foreach (T item in items) { Items.Add(item); }
            }
            RaiseReset();
        }

        public void AddRange(IEnumerable<T> items)
        {
            if (items == null) { return; }
            CheckReentrancy();
            foreach (T item in items) { Items.Add(item); }
            RaiseReset();
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            if (items == null) { return; }
            CheckReentrancy();
            foreach (T item in items.ToList()) { Items.Remove(item); }
            RaiseReset();
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
