/*
 * Wraps the string null-or-empty checks so that nullable analysis treats the argument as non-null
 * wherever either method returns false.
 */
using System.Diagnostics.CodeAnalysis;

namespace NullableReferenceTypesSupport
{
    internal static class String
    {
        public static bool IsNullOrEmpty([NotNullWhen(false)] string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrWhiteSpace([NotNullWhen(false)] string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}
