using System;
using System.Globalization;
using NullableReferenceTypesSupport;

namespace Comet.Common.Utilities.ExtensionMethods
{
    /// <summary>
    /// Guid formatting helpers.
    /// </summary>
    public static class GuidExtensions
    {
        /// <summary>
        /// Converts a <see cref="Guid"/> to a <see cref="string"/> representation wrapped in braces.
        /// </summary>
        /// <param name="valueToConvert"> The <see cref="Guid"/> to convert to a <see cref="string"/></param>
        /// <returns>A <see cref="string"/> <see cref="Guid"/> representation wrapped in braces</returns>
        /// <exception cref="ArgumentNullException">When <paramref name="valueToConvert"/> is the default value of <see cref="Guid"/></exception>
        /// <example>
        /// Guid.NewGuid().ToRegistryGuid() => {92290DBD-DBCC-49D9-A08E-4A3020E3436b} // value may differ
        /// </example>
        public static string ToRegistryGuid(this Guid valueToConvert)
        {
            // An empty Guid is rejected. It is reported as ArgumentNullException even though Guid
            // is a value type.
            if (valueToConvert == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(valueToConvert));
            }

            // The "B" format gives a braced lowercase Guid, for example {xxxxxxxx-xxxx-...}.
            return valueToConvert.ToString("B", CultureInfo.InvariantCulture);
        }
    }
}
