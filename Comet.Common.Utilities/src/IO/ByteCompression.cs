/*
 * Compresses and decompresses byte arrays as raw Deflate data using DeflateStream. Each public
 * call wraps its input in a private DeflateBytes helper and reads one result from it. The helper
 * holds two memory streams, one over the input and one that collects the output, and disposes both
 * when the call ends. Both directions read the input stream from its start exactly once, so each
 * helper serves one conversion.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Comet.Common.Utilities.IO
{
    public static class ByteCompression
    {
        /// <summary>
        /// The stream's own Optimal level is used unless the caller passes a different level, as
        /// here.
        /// </summary>
        public static byte[] Deflate(byte[] value, CompressionLevel compressionLevel)
        {
            using (DeflateBytes bytes = new DeflateBytes(value))
            {
                return bytes.ToArray(compressionLevel);
            }
        }

        public static byte[] Deflate(byte[] value)
        {
            return Deflate(value, System.IO.Compression.CompressionLevel.Optimal);
        }
        
        /// <summary>
        /// The input must be raw Deflate data, as Deflate produces, with no zlib or gzip header, or
        /// DeflateStream fails while reading.
        /// </summary>
        public static byte[] DeflateDecompress(byte[] value)
        {
            using (DeflateBytes bytes = new DeflateBytes(value))
            {
                return bytes.ToArray();
            }
        }

        /// <summary>
        /// Pairs an input stream over the caller's bytes with an empty output stream, so that one
        /// conversion can move data from one to the other.
        /// </summary>
        private sealed class DeflateBytes: IDisposable
        {
            private readonly System.IO.MemoryStream byteStream;
            private readonly System.IO.MemoryStream outStream = new System.IO.MemoryStream();

            public DeflateBytes(byte[] value)
            {
                this.byteStream = new System.IO.MemoryStream(value);
            }

            /// <summary>
            /// The compressor writes into outStream. It must be disposed before outStream is read,
            /// because disposing it flushes the final Deflate block. leaveOpen keeps outStream
            /// usable after that.
            /// </summary>
            public byte[] ToArray(CompressionLevel compressionLevel)
            {
                using (DeflateStream stream = new System.IO.Compression.DeflateStream(this.outStream, compressionLevel, leaveOpen: true))
                {
                    this.byteStream.CopyTo(stream);
                }

                return this.outStream.ToArray();
            }

            /// <summary>
            /// Decompresses by reading byteStream through DeflateStream and copying the result into
            /// outStream. leaveOpen leaves byteStream for Dispose to close.
            /// </summary>
            public byte[] ToArray()
            {
                using (DeflateStream stream = new System.IO.Compression.DeflateStream(this.byteStream, System.IO.Compression.CompressionMode.Decompress, leaveOpen: true))
                {
                    stream.CopyTo(this.outStream);
                }

                return this.outStream.ToArray();
            }

            public void Dispose()
            {
                this.outStream.Dispose();
                this.byteStream.Dispose();
            }
        }
    }
}
