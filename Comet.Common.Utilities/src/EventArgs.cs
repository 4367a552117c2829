using System;

namespace Comet.Common.Utilities
{
    /// <summary>
    /// EventArgs class that can hold data on one item
    /// </summary>
    public class EventArgs<T1> : EventArgs
    {
        /// <summary>
        /// Set once by the constructor. Item1 exposes it read-only.
        /// </summary>
        private readonly T1 m_item1;

        /// <summary>
        /// Sets the item into the event
        /// </summary>
        /// <param name="item"></param>
        public EventArgs(T1 item)
        {
            m_item1 = item;
        }

        /// <summary>
        /// The item for the event
        /// </summary>
        public T1 Item1 => m_item1;
    }
}
