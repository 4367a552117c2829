/*
 * Copies a byte array into a block of COM task memory and exposes its address until Dispose frees
 * it.
 */
using System;
using System.Runtime.InteropServices;

namespace Comet.Common.Utilities.Unmanaged
{
    public sealed class ByteArrayCopiedAsUnmanagedPointer : IDisposable
    {
        public ByteArrayCopiedAsUnmanagedPointer(byte[] bytes)
        {
            // A null array throws on Length before any memory is allocated.
            Pointer = Marshal.AllocCoTaskMem(bytes.Length);
            // If the copy throws, the block is freed before rethrowing, so a failed constructor
            // leaves no allocation behind.
            try
            {
                Marshal.Copy(bytes, 0, Pointer, bytes.Length);
            }
            catch
            {
                FreeMemory();
                throw;
            }
        }

        public IntPtr Pointer { get; }

        void FreeMemory()
        {
            Marshal.FreeCoTaskMem(Pointer);
        }

        private bool _disposed;

        public void Dispose()
        {
            // Frees the block once, however often Dispose is called.
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            FreeMemory();
        }
    }
}
