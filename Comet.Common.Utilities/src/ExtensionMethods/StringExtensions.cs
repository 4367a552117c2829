using Autodesk.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Comet.Common.Utilities.ExtensionMethods
{
    public static class StringExtensions
    {
        /// <summary>
        /// Each entry packs the two lowercase hex characters of one byte value: the first character
        /// in the low 16 bits and the second in the high 16 bits. For 0x3A that is '3' + ('a'
        /// &lt;&lt; 16).
        /// </summary>
        private static readonly uint[] _lookup32 = CreateLookup32();

        // [ThreadStatic] need not be thread safe, it's being used as a thread local
#pragma warning disable VSTHRD103 // Create SHA256 locally when available
        [ThreadStatic]
        private static SHA256 _sha256;
#pragma warning restore VSTHRD103 // Create SHA256 locally when available

        /// <summary>
        /// The field is ThreadStatic, so each thread lazily creates and reuses its own instance.
        /// ComputeHash keeps internal state, and one shared instance could corrupt hashes under
        /// concurrent calls.
        /// </summary>
        private static SHA256 Sha256 => _sha256 ?? (_sha256 = SHA256.Create());

        private static uint[] CreateLookup32()
        {
            var result = new uint[256];
            for (int i = 0; i < 256; i++)
            {
                string s = i.ToString("x2");
                result[i] = s[0] + ((uint) s[1] << 16);
            }

            return result;
        }

        /// <summary>
        /// Efficient conversion from bytes to a string using a pre-made lookup table.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static string ByteArrayToHexViaLookup32(byte[] bytes)
        {
            var lookup32 = _lookup32;
            // Two output characters per byte: a 32-byte SHA256 digest gives a 64-character string.
            var result = new char[bytes.Length * 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                var val = lookup32[bytes[i]];
                result[2 * i] = (char) val;
                result[2 * i + 1] = (char)(val >> 16);
            }

            return new string(result);
        }

        /// <summary>
        /// Computes the SHA256 hash of the UTF-8 bytes of the string, as a lowercase base-16 encoded string.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string ToSha256(this string source)
        {
            // Hashing UTF-8 bytes makes the result independent of platform encoding. A null source
            // throws from GetBytes.
            var result = Sha256.ComputeHash(System.Text.Encoding.UTF8.GetBytes(source));
            return ByteArrayToHexViaLookup32(result);
        }

        /// <summary>
        /// Computes the SHA256 hash of a byte array, as a lowercase base-16 encoded string.
        /// </summary>
        public static string ToSha256(this byte[] source)
        {
            return ByteArrayToHexViaLookup32(Sha256.ComputeHash(source));
        }

        /// <summary>
        /// Takes a string and shortens it if maxLength has been reached
        /// </summary>
        /// <param name="input">Source string</param>
        /// <param name="maxLength">Maximum length of the string</param>
        /// <param name="sliceSize">the abbreviation slice to take from each side</param>
        /// <param name="concatValue">What to place between the slices</param>
        /// <returns></returns>
        public static string ShortenString(this string input, int maxLength, int sliceSize, string concatValue)
        {
            // An empty string is rejected as well as null, with ArgumentNullException in both
            // cases.
            if (string.IsNullOrEmpty(input))
            {
                throw new ArgumentNullException(nameof(input));
            }

            if (maxLength < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(maxLength));
            }

            if (sliceSize < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(sliceSize));
            }

            if (concatValue == null)
            {
                throw new ArgumentNullException(nameof(concatValue));
            }

            string output = input;
            // When shortening happens, the result length is 2 * sliceSize + concatValue.Length.
            // That is not capped by maxLength and can be longer than the input. Example: length
            // 20, maxLength 10, sliceSize 4, "..." gives 11 characters, "abcd...qrst".
            if (input.Length > maxLength)
            {
                string slicedLeft = input.Substring(0, sliceSize);
                // If sliceSize is greater than the input length, Substring throws
                // ArgumentOutOfRangeException.
                string slicedRight = input.Substring(input.Length - sliceSize);

                StringBuilder sb = new StringBuilder();
                sb.Append(slicedLeft);
                sb.Append(concatValue);
                sb.Append(slicedRight);

                output = sb.ToString();
            }

            return output;
        }

        /// <summary>
        /// Returns true if the last character of the string is whitespace, false otherwise
        /// </summary>
        /// <param name="s">The string to be checked</param>
        public static bool HasTrailingWhitespace(this string s)
        {
            Check.IsNotNull(s, nameof(s));

            int length = s.Length;
            if (length == 0)
            {
                return false;
            }

            return char.IsWhiteSpace(s[length - 1]);
        }

        /// <summary>
        /// Returns strings that are duplicates based on the given comparer
        /// </summary>
        /// <param name="source">The source IEnumerable to check for duplicates</param>
        public static IEnumerable<string> GetDuplicateStrings(this IEnumerable<string> source, StringComparer stringComparer)
        {
            Check.IsNotNull(source, nameof(source));
            Check.IsNotNull(stringComparer, nameof(stringComparer));

            // The query is deferred, so the source is enumerated only when the result is. Each
            // duplicated value is returned once, as the first-seen key of its group.
            return
                source.
                    GroupBy(f => f, stringComparer).
                    Where(g => g.Count() > 1).
                    Select(g => g.Key);
        }
    }
}
