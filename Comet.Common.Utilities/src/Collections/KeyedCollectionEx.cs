using Autodesk.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Comet.Common.Utilities.ExtensionMethods;

namespace Comet.Common.Utilities.Collections
{
    /// <summary>
    /// A generic Collection that supports data stored in key/value pairs.
    /// </summary>
    /// <remarks>
    /// This class allows defining a key on a complex object, and then transparently supports setting/finding items
    /// directly. This is useful for DataObjectStateManager.StateChangesCollection, which caches the changed state in
    /// the collection, and is easier to use than Dictionary.
    /// </remarks>
    public sealed class KeyedCollectionEx<TKey, TItem> : KeyedCollection<TKey, TItem> where TKey : class
    {
        #region Fields

        private readonly Func<TItem, TKey> _getKeyForItemDelegate;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The comparer is used both by the base class's key dictionary and by GetItemIndex. The
        /// TKey : class constraint allows null keys from the delegate, which the base class does
        /// not accept.
        /// </summary>
        public KeyedCollectionEx(Func<TItem, TKey> getKeyForItemDelegate, IEqualityComparer<TKey> comparer) : base(comparer)
        {
            Check.IsNotNull(getKeyForItemDelegate, nameof(getKeyForItemDelegate));
            _getKeyForItemDelegate = getKeyForItemDelegate;
        }

        #endregion Constructors

        #region Methods

        #region Protected methods

        /// <summary>
        /// Return the key for a given item.
        /// </summary>
        /// <remarks>
        /// If a different storage.state is written to the state manager for a given key, it will replace the existing
        /// storage.state.
        /// </remarks>
        protected override TKey GetKeyForItem(TItem item)
        {
            // Must return a stable key. If an item's key changes while it is in the collection,
            // the base class's key lookup goes out of sync.
            return _getKeyForItemDelegate(item);
        }

        #endregion Protected methods

        #region Public methods

        /// <summary>
        /// Replaces the first item whose key matches, otherwise adds. Add throws if the key is
        /// null.
        /// </summary>
        public void AddOrReplace(TItem newObject)
        {
            if (!ReplaceHelper(newObject))
            {
                Add(newObject);
            }
        }

        /// <summary>
        /// Throws when no item has a matching key.
        /// </summary>
        public void Replace(TItem newObject)
        {
            if (!ReplaceHelper(newObject))
            {
                throw new InvalidOperationException("Object to be replaced not found in collection.");
            }
        }

        public int GetItemIndex(TItem itemToFind)
        {
            var keyToFind = GetKeyForItem(itemToFind);
            // Linear scan over Items that calls the key delegate for every element. Returns -1
            // when nothing matches.
            return Items.FindIndex(e => Comparer.Equals(GetKeyForItem(e), keyToFind));
        }

        /// <summary>
        /// Goes through SetItem, which updates the key dictionary. Setting an item whose key
        /// duplicates another entry throws.
        /// </summary>
        public void SetItemAtIndex(int index, TItem item)
        {
            SetItem(index, item);
        }

        private bool ReplaceHelper(TItem newObject)
        {
            var index = GetItemIndex(newObject);
            if (index >= 0)
            {
                SetItem(index, newObject);
                return true;
            }
            return false;
        }

        #endregion Public methods
        #endregion Methods
    }
}
