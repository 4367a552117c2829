using System;

namespace Comet.Common.Utilities
{
    /// <summary>
    /// Creator class used for event args of generic types
    /// </summary>
    public static class EventArgsCreator
    {
        /// <summary>
        /// Creates and event args object
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <param name="item1"></param>
        /// <returns></returns>
        public static EventArgs<T1> Create<T1>(T1 item1)
        {
            // Lets T1 be inferred from the argument. For example, Create(42) gives EventArgs<int>.
            return new EventArgs<T1>(item1);
        }
    }
}
