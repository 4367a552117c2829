using System;
using System.Collections.Generic;
using Autodesk.Extensions;

namespace Comet.Common.Utilities.Collections
{
    /// <summary>
    /// An equality comparer that delegates equality checking to a predicate but does not consider hash code in
    /// evaluating equality. Useful for keyed collections.
    /// </summary>
    public class EqualityOnlyEqualityComparer<T> : IEqualityComparer<T>
    {
        #region Fields

        /// <summary>
        /// Any two items reach this predicate, because every hash is equal.
        /// </summary>
        private readonly Func<T, T, bool> _equalityPredicate;

        #endregion Fields

        #region Constructors

        public EqualityOnlyEqualityComparer(Func<T, T, bool> equalityPredicate)
        {
            Check.IsNotNull(equalityPredicate, nameof(equalityPredicate));
            _equalityPredicate = equalityPredicate;
        }

        #endregion Constructors

        #region IEqualityComparer<T> Members

        public bool Equals(T x, T y)
        {
            return _equalityPredicate(x, y);
        }

        /// <summary>
        /// A constant hash sends every item to one bucket. Equality is correct, but hashed lookups
        /// become linear scans.
        /// </summary>
        public int GetHashCode(T obj)
        {
            // hash code is not used
            return 0;
        }

        #endregion IEqualityComparer<T> Members
    }
}
