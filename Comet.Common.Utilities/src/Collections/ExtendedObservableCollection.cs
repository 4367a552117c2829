/*
 * Adds bulk adds and nestable suppression of CollectionChanged to ObservableCollection. While any
 * lock is held, collection changes only mark the collection dirty. When the last lock is released,
 * a single Reset replaces all the suppressed events. PropertyChanged is not suppressed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Comet.Common.Utilities.Collections
{
    /// <summary>
    /// ObservableCollection with "range" operations and the ability to to suspend notification events.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ExtendedObservableCollection<T> : ObservableCollection<T>
    {
        #region Fields

        /// <summary>
        /// m_locks counts nested lock calls, and m_dirty records that at least one event was held
        /// back.
        /// </summary>
        private int m_locks;
        private bool m_dirty;

        #endregion Fields

        #region Constructors

        public ExtendedObservableCollection()
        {
        }

        public ExtendedObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        #endregion Constructors

        #region Methods

        public void LockCollectionChangeNotifications()
        {
            ++m_locks;
        }
        public void UnlockCollectionChangeNotifications()
        {
            // Must pair with a lock call. An extra unlock takes the count below zero, and events
            // then stay suppressed.
            --m_locks;
            if (m_locks == 0 && m_dirty)
            {
                m_dirty = false;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        public void AddRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                throw new System.ArgumentNullException(nameof(items));
            }

            // Throws if called from a CollectionChanged handler while more than one handler is
            // subscribed.
            CheckReentrancy();

            foreach (T item in items)
            {
                // Adding to Items bypasses the per-item events, so the range produces one Reset
                // instead of one Add per item.
                Items.Add(item);
            }

            // Raised even when items was empty, after the Count and indexer PropertyChanged.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (m_locks == 0)
            {
                base.OnCollectionChanged(e);
            }
            else
            {
                m_dirty = true;
            }
        }

        #endregion Methods
    }
}
