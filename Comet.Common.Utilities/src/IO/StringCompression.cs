/*
 * Compresses strings by chaining caller-supplied conversions around ByteCompression: string to
 * bytes, Deflate, then bytes to text. Decompression reverses the chain. Each pair of delegates
 * must be exact inverses. For example, a UTF-8 encoder with Base64 on the way in needs Base64
 * decoding and UTF-8 decoding on the way out.
 */
using System;
using System.IO.Compression;

namespace Comet.Common.Utilities.IO
{
    public static class StringCompression
    {
        /// <summary>
        /// The delegates are checked for null, but value is not. It goes straight to getBytes,
        /// which decides what a null string means.
        /// </summary>
        public static string Deflate(string value, Func<string, byte[]> getBytes, Func<byte[], string> encode, CompressionLevel compressionLevel)
        {
            if(getBytes == null)
            {
                throw new ArgumentNullException(nameof(getBytes));
            }
            if(encode == null)
            {
                throw new ArgumentNullException(nameof(encode));
            }
            byte[] deflate = ByteCompression.Deflate(getBytes(value), compressionLevel);
            return encode(deflate);
        }
        
        public static string Deflate(string value, Func<string, byte[]> getBytes, Func<byte[], string> encode)
        {
            return Deflate(value, getBytes, encode, CompressionLevel.Optimal);
        }
        
        /// <summary>
        /// decode must undo the encode used for compression, and getString must undo getBytes.
        /// Otherwise the inflate step or the final text is wrong.
        /// </summary>
        public static string DeflateDecompress(string value, Func<string, byte[]> decode, Func<byte[], string> getString)
        {
            if(decode == null)
            {
                throw new ArgumentNullException(nameof(decode));
            }
            if(getString == null)
            {
                throw new ArgumentNullException(nameof(getString));
            }
            var decompressed = ByteCompression.DeflateDecompress(decode(value));
            return getString(decompressed);
        }
    }
}
