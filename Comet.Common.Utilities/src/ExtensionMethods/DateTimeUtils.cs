using System;

namespace Comet.Common.Utilities.ExtensionMethods
{
    /// <summary>
    /// DateTime helpers that round down to a tick resolution.
    /// </summary>
    public static class DateTimeUtils
    {
        /// <summary>
        /// Truncates the specified <see cref="DateTime" /> by the specified resolution.
        /// </summary>
        /// <param name="dateTime">The <see cref="DateTime" />.</param>
        /// <param name="resolution">The resolution to truncate by.</param>
        /// <returns>The truncated <see cref="DateTime" />.</returns>
        public static DateTime Truncate(this DateTime dateTime, long resolution)
        {
            // The remainder is the part finer than the resolution. Resolution must be nonzero or
            // this divides by zero. Kind is kept.
            var ticks = dateTime.Ticks % resolution;
            return new DateTime(dateTime.Ticks - ticks, dateTime.Kind);
        }

        /// <summary>
        /// Truncates the seconds.
        /// </summary>
        /// <param name="dateTime">The <see cref="DateTime" />.</param>
        /// <returns>The truncated <see cref="DateTime" />.</returns>
        public static DateTime TruncateToSeconds(this DateTime dateTime)
        {
            return dateTime.Truncate(TimeSpan.TicksPerSecond);
        }
    }
}
