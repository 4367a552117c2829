/*
 * Wraps the string null checks so the compiler treats the argument as non-null whenever they
 * return false.
 */
using System.Diagnostics.CodeAnalysis;

namespace NullableReferenceTypesSupport
{
    internal static class String
    {
        public static bool IsNullOrEmpty([NotNullWhen(false)] string value) => string.IsNullOrEmpty(value);

        public static bool IsNullOrWhiteSpace([NotNullWhen(false)] string value) => string.IsNullOrWhiteSpace(value);
    }

}
