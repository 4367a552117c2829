/*
 * Lets an optional string round-trip through SerializationInfo. Null is never written, and reading
 * checks for the name first, so an absent entry comes back as null instead of making GetString
 * throw.
 */
using System.Runtime.Serialization;

namespace Comet.Common.Utilities.ExtensionMethods
{
    public static class SerializationInfoExtensions
    {
        public static string DeserializeOptionalString(this SerializationInfo info, string property)
        {
            if (info.HasValue(property))
            {
                return info.GetString(property);
            }

            return null;
        }

        public static void SerializeOptionalString(this SerializationInfo info, string property, string value)
        {
            // Because nulls are skipped, a stored null and a missing entry both read back as null.
            if (value != null)
            {
                info.AddValue(property, value);
            }
        }

        /// <summary>
        /// Scans every entry, so the cost grows with the entry count. Names match exactly, as
        /// GetString looks them up.
        /// </summary>
        public static bool HasValue(this SerializationInfo info, string property)
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name.Equals(property, System.StringComparison.Ordinal))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
