using System.Diagnostics.CodeAnalysis;

#if !NET8_0_OR_GREATER

namespace NullableReferenceTypesSupport
{
    internal static class String
    {
        public static bool IsNullOrEmpty([NotNullWhen(false)] string? value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrWhiteSpace([NotNullWhen(false)] string? value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}

#endif // !NET8_0_OR_GREATER
