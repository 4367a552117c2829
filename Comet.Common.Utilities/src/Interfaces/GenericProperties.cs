using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Comet.Common.Utilities.Interfaces
{
    /// <summary>Generic Properties. C# version was originally based on c++ version of generic properties</summary>
    public class GenericProperties
    {
        /// <summary>The capacity for the list</summary>
        public const Int32 CAPACITY = 20;

        /// <summary>Gets the capacity.</summary>
        public static Int32 Capacity => CAPACITY;

        /// <summary>Initializes a new instance of the <see cref="GenericProperties" /> class.</summary>
        public GenericProperties() : this(true) { }

        /// <summary>Initializes a new instance of the <see cref="GenericProperties" /> class.</summary>
        /// <param name="initialize">if set to <c>true</c> [initialize].</param>
        protected GenericProperties(bool initialize)
        {
            if (initialize)
            {
                // Fills all 20 slots with null so Get and Set can index any of them.
                for (var i = 0; i < CAPACITY; ++i)
                {
                    _props.Add(null);
                }
            }
        }

        /// <summary>Backing variable for IsEmpty</summary>
        public Boolean IsEmpty => !_props.Exists(p => p is not null);

        /// <summary>All of the relevant properties</summary>
        protected readonly List<Tuple<String, String?>?> _props = new List<Tuple<String, String?>?>(CAPACITY);

        /// <summary>To the list.</summary>
        public virtual List<Tuple<String, String?>?> ToList()
        {
            return ToListImpl();
        }

        /// <summary>Produces a list</summary>
        /// <param name="capacity">The capacity.</param>
        /// <returns>An appropriately sized list</returns>
        protected List<Tuple<String, String?>?> ToListImpl(Int32 capacity = GenericProperties.CAPACITY)
        {
            // Copies each tuple; callers get new tuples in a new list.
            var result = new List<Tuple<String, String?>?>();
            for (var i = 0; i < capacity; ++i)
            {
                Tuple<String, String?>? copy = null;
                var cur = _props[i];
                if (cur is not null)
                {
                    copy = new Tuple<String, String?>(cur.Item1, cur.Item2);
                }

                result.Add(copy);
            }

            return result;
        }

        /// <summary>Gets the element found at the given index.</summary>
        /// <param name="index">The index to retrieve.</param>
        /// <returns>The tuple found at the given index</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">index</exception>
        public Tuple<String, String?>? Get(Int32 index)
        {
            // Valid indexes are 0 to 19; on the expandable subclass an index not yet added still
            // throws from the list.
            if (index < 0 || index > GenericProperties.CAPACITY - 1)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }

            return _props[index];
        }

        /// <summary>Attempts to set the value of the element at the given index.</summary>
        /// <param name="index">The index to set.</param>
        /// <param name="tuple">The tuple to use as the value.</param>
        /// <returns>true if able to set the given tuple</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">index</exception>
        public Boolean Set(Int32 index, Tuple<String, String?>? tuple)
        {
            if (index < 0 || index > GenericProperties.CAPACITY - 1)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }

            _props[index] = tuple;
            // Always true; out-of-range input throws instead of returning false.
            return true;
        }
    }
}
