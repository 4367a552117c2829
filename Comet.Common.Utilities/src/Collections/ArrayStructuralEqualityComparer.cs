using System;
using System.Collections;
using System.Collections.Generic;

namespace Comet.Common.Utilities.Collections
{
    /// <summary>
    /// Comparer to handled structural checking on lists/arrays.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <remarks>
    /// This is helpful for checking the value equality without allocating an additional type on arbitrary values. 
    /// </remarks>
    public class ArrayStructuralEqualityComparer<T> : EqualityComparer<T[]>
    {
        #region Methods

        /// <summary>
        /// A null x throws, while a null y simply compares unequal. Element equality is structural,
        /// so nested arrays are compared by content.
        /// </summary>
        public override bool Equals(T[] x, T[] y)
        {
            if (x == null)
            {
                throw new ArgumentNullException(nameof(x));
            }
            return ((IStructuralEquatable) x).Equals(y, StructuralComparisons.StructuralEqualityComparer);
        }

        /// <summary>
        /// Consistent with Equals: arrays with equal elements produce equal hashes.
        /// </summary>
        public override int GetHashCode(T[] obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            return ((IStructuralEquatable) obj).GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        }
        #endregion Methods
    }
}
