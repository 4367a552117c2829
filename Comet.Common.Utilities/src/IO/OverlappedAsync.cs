using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Extensions;
using Microsoft.Win32.SafeHandles;
using Vanara.PInvoke;

namespace Comet.Common.Utilities.IO
{
    /// <summary>Represents a type that interacts with overlapped handles async</summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class OverlappedAsync : IOverlappedAsync, IDisposable
    {
        /// <summary>
        /// Test seam for the native calls, so the constructor, cancellation and completion paths
        /// can be driven without real overlapped I/O.
        /// </summary>
        internal interface IOverlappedAsyncImpl
        {
            /// <summary>Wrappers around native methods</summary>
            bool ThreadPoolBindHandle(SafeHandle osHandle);

            /// <summary>Wrappers around native methods</summary>
            unsafe NativeOverlapped* OverlappedPack(Overlapped overlapped, IOCompletionCallback iocb);

            /// <summary>Wrappers around native methods</summary>
            unsafe void OverlappedUnpack(NativeOverlapped* pOverlapped);

            /// <summary>Wrappers around native methods</summary>
            unsafe void OverlappedFree(NativeOverlapped* pOverlapped);

            /// <summary>Wrappers around native methods</summary>
            unsafe bool CancelIoEx(HFILE hFile,
                NativeOverlapped* pOverlapped);

            /// <summary>Wrappers around native methods</summary>
            int MarshalGetLastWin32Error();
        }

        /// <summary>
        /// Production implementation that forwards each call straight to the thread pool,
        /// Overlapped or kernel32.
        /// </summary>
        private sealed class OverlappedAsyncImpl : OverlappedAsync.IOverlappedAsyncImpl
        {
            /// <summary>Wrappers around native methods</summary>
            public bool ThreadPoolBindHandle(SafeHandle osHandle)
            {
                return ThreadPool.BindHandle(osHandle);
            }

            /// <summary>Wrappers around native methods</summary>
            public unsafe NativeOverlapped* OverlappedPack(Overlapped overlapped, IOCompletionCallback iocb)
            {
                return overlapped.Pack(iocb, null);
            }

            /// <summary>Wrappers around native methods</summary>
            public unsafe bool CancelIoEx(HFILE hFile, NativeOverlapped* pOverlapped)
            {
                return Vanara.PInvoke.Kernel32.CancelIoEx(hFile, pOverlapped);
            }

            /// <summary>Wrappers around native methods</summary>
            public int MarshalGetLastWin32Error()
            {
                return Marshal.GetLastWin32Error();
            }

            /// <summary>Wrappers around native methods</summary>
            public unsafe void OverlappedUnpack(NativeOverlapped* pOverlapped)
            {
                Overlapped.Unpack(pOverlapped);
            }

            /// <summary>Wrappers around native methods</summary>
            public unsafe void OverlappedFree(NativeOverlapped* pOverlapped)
            {
                Overlapped.Free(pOverlapped);
            }
        }

        /// <summary>
        /// Win32 error codes compared against HRESULT.Code and the completion callback's error
        /// code.
        /// </summary>
        private const Int32 ErrorIOPending = 997;
        private const Int32 ErrorOperationAborted = 995;
        private const Int32 ErrorNotFound = 1168;
        private const Int32 ErrorInvalidHandle = 6;

        private readonly IOverlappedAsyncImpl _impl;
        [SuppressMessage("Style", "IDE0032:Use auto property",
            Justification = "Reviewed. Suppression is OK here.")]
        private readonly unsafe NativeOverlapped* _nativeOverlapped;

        private readonly TaskCompletionSource<Boolean> _tcs;

        /// <summary>Gets the task that completes when the overlapped operation completes</summary>
        public Task Task => _tcs.Task;

        [SuppressMessage("Style", "IDE0032:Use auto property",
            Justification = "Reviewed. Suppression is OK here.")]
        private readonly SafeFileHandle _safeFileHandle;

        [SuppressMessage("Style", "IDE0032:Use auto property",
            Justification = "Reviewed. Suppression is OK here.")]
        private readonly CancellationToken _cancellationToken;

        [SuppressMessage("Style", "IDE0032:Use auto property",
            Justification = "Reviewed. Suppression is OK here.")]
        private Boolean _disposed;

        /// <summary>Released at Dispose, so the token no longer holds this instance.</summary>
        private CancellationTokenRegistration _cancellationRegistration;

        /// <summary>Initializes a new instance and starts the overlapped operation</summary>
        /// <param name="safeFileHandle">The safe file handle.</param>
        /// <param name="overlappedFunc">The overlapped function.</param>
        /// <param name="ct">The ct.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public OverlappedAsync(SafeFileHandle safeFileHandle,
            Func<nint, HRESULT> overlappedFunc, CancellationToken ct)
            : this(new OverlappedAsyncImpl(), safeFileHandle,
                overlappedFunc, ct)
        {
        }

        /// <summary>Initializes a new instance and starts the overlapped operation</summary>
        /// <param name="safeFileHandle">The safe file handle.</param>
        /// <param name="overlappedFunc">The overlapped function.</param>
        public OverlappedAsync(SafeFileHandle safeFileHandle,
            Func<nint, HRESULT> overlappedFunc)
            : this(safeFileHandle, overlappedFunc, CancellationToken.None)
        {
        }

        /// <summary>Declare an overloaded constructor that takes handle and Win32 API function to be invoked asynchronously with two arguments: error code & number of bytes</summary>
        /// <param name="impl">The impl.</param>
        /// <param name="safeFileHandle">The safe file handle.</param>
        /// <param name="overlappedFunc">The overlapped function.</param>
        /// <param name="ct">The ct.</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="InvalidOperationException">BindHandle call was unsuccessful.</exception>
        private unsafe OverlappedAsync(IOverlappedAsyncImpl impl,
            SafeFileHandle safeFileHandle,
            Func<nint, HRESULT> overlappedFunc, CancellationToken ct)
        {
            // Left null until Pack succeeds so Dispose frees nothing when the constructor throws
            // or cancels early.
            _nativeOverlapped = null;
            _tcs = new TaskCompletionSource<Boolean>();

            // Check for errors
            Check.IsNotNull(impl, nameof(impl));
            // The handle must be non-null before BindHandle; a handle can be bound to a completion
            // port only once, so a second instance on the same handle fails there.
            Check.IsNotNull(safeFileHandle, nameof(safeFileHandle));
            Check.IsNotNull(overlappedFunc, nameof(overlappedFunc));

            _impl = impl;
            _safeFileHandle = safeFileHandle;
            _cancellationToken = ct;

            // The ThreadPool is responsible for creating, caching, and cleaning up Win32 thread-pool IO
            // completion ports. We must tell the thread-pool to start managing the lifetime of this IO
            // port that we created.
            if (_impl.ThreadPoolBindHandle(_safeFileHandle) == false)
            {
                // Without binding, completions on this handle never reach IOCompletionCallback and
                // the task would never finish.
                throw new InvalidOperationException("BindHandle call was unsuccessful.");
            }

            // Returns before packing, so an already-cancelled token starts no I/O and allocates no
            // native overlapped.
            if (_cancellationToken.IsCancellationRequested)
            {
                _tcs.SetCanceled();
                return;
            }

            // We need to tell the thread-pool when each overlapped I/O operation begins so that it can
            // manage its thread ref-counts, SQL CLR needs to know about this too
            // We create a Overlapped and call its Pack method to get back a NativeOverlapped structure
            // Alternatively, we could have just p/invoke'ed to Kernel32.dll's BindIoCompletionCallback
            // method and not use any of the FCL's thread pool infrastructure
            Overlapped overlapped = new Overlapped();
            // Pack pins the Overlapped and returns a native pointer that stays valid until Dispose
            // unpacks and frees it.
            _nativeOverlapped = _impl.OverlappedPack(overlapped, IOCompletionCallback);

            try
            {
                // Launch the asynchronus I/O since I/O completion port thread-pool
                // has been bound to the file/socket handle.
                // Pass the addrss of the "pinned" NativeOverlapped structure which
                // provides contextual informaition for each async operation so when an async
                // operation completes the thread, handling the notification, knows
                // what completed.
                IntPtr nativeOverlappedPtr = new IntPtr(_nativeOverlapped);
                // The function receives the packed pointer and must hand it to the overlapped
                // Win32 call; its HRESULT decides whether cancellation gets registered.
                HRESULT resultFromOverlappedOperation = overlappedFunc(nativeOverlappedPtr);

                // Only an invalid handle throws here; other failures reach the caller through the
                // task.
                ProcessOverlappedOperationResult(resultFromOverlappedOperation);
            }
            catch
            {
                // Frees the packed structure so a failed start does not leak the pinned native
                // memory.
                Dispose();

                throw;
            }
        }

        #region IDisposable
        /// <summary>
        /// Idempotent; the flag stops a second Unpack/Free on the same pointer.
        /// </summary>
        public unsafe void Dispose()
        {
            if (_disposed == true)
            {
                return;
            }
            _disposed = true;
            _cancellationRegistration.Dispose();

            if (_nativeOverlapped != null)
            {
                _impl.OverlappedUnpack(_nativeOverlapped);
                _impl.OverlappedFree(_nativeOverlapped);
            }
        }
        #endregion

        /// <summary>
        /// Runs on the cancelling thread and may race with completion, hence the disposed and
        /// completed checks.
        /// </summary>
        private unsafe void OnCancel()
        {
            // Check if this method is already cancelled or completed
            if (_disposed == true || Task.IsCompleted)
            {
                return;
            }

            // Cancel the I/O request
            if (_impl.CancelIoEx((HFILE)_safeFileHandle, _nativeOverlapped) == true)
            {
                // Cancel was initiated and completion is pending. IOCompletionCallback will be called when it's completed.
                return;
            }

            // Read at once after CancelIoEx, before any other native call can overwrite the last
            // error.
            int resultFromCancelIoExPInvoke = _impl.MarshalGetLastWin32Error();

            // CancelIoEx fails with Error Not Found (1168) probably as a result of calling CTS.Cancel multiple 
            // times in different threads. Swallow this exception.
            if (resultFromCancelIoExPInvoke == ErrorNotFound)
            {
                // Not found means the request already finished or was already cancelled, so the
                // completion callback still settles the task.
                return;
            }

            // Communicate errors to the OverlappedAsync result task.
            SetTaskExceptionCode(resultFromCancelIoExPInvoke);
        }

        /// <summary>
        /// Only a pending result registers for cancellation; a synchronous result waits for the
        /// completion callback to settle the task.
        /// </summary>
        private void ProcessOverlappedOperationResult(HRESULT resultFromOverlappedOperation)
        {
            Int32 errorCode = resultFromOverlappedOperation.Code;

            switch (errorCode)
            {
                // ReadFile/WriteFile returns false in case of an exception OR if I/O is pending. 
                // Win32 GetLastError() method returns ErrorIOPending(997)
                // Returns true otherwise for synchronous call.
                // Still need to process the result from the call.
                case ErrorIOPending:
                {
                    // Register for cancellation if the operation still did not complete so it can now allow cancellation
                    _cancellationRegistration = _cancellationToken.Register(OnCancel);

                    break;
                }
                // ReadFile/WriteFile succeeds in synchronous operation so no need 
                // to wait for notification from thread-pool thread for I/O completion port.
                // Capture exception but need to wait for IOCompletionCallback to clean up IO resources.
                // To keep it simple & light weight we don't give user notification here that the I/O operation failed.
                // Instead user gets notification at the time the Task.Result is accessed (similar to HttpWebRequest exception handling model).
                // Common reasons for failures:
                // * attempt to open non-existing file
                // * invalid handle ERROR_INVALIDHANDLE(6): GetLastError() returns ERROR_INVALID_HANDLE
                default:
                {
                    if (errorCode == ErrorInvalidHandle)
                    {
                        // Throws straight out of the constructor, whose catch disposes before
                        // rethrowing.
                        resultFromOverlappedOperation.ThrowIfFailed();
                    }
                    else if (resultFromOverlappedOperation.Failed)
                    {
                        // A call that fails at once queues no completion, so the task faults here.
                        SetTaskExceptionCode(errorCode);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Maps the completion error to the task result: 0 succeeds, 995 cancels only when this
        /// token asked for it, anything else faults.
        /// </summary>
        private void SetTaskCompletionBasedOnErrorCode(UInt32 errorCode)
        {
            switch (errorCode)
            {
                case 0:
                {
                    _tcs.TrySetResult(true);

                    break;
                }
                // An abort without a cancel request on this token faults the task rather than
                // cancelling it.
                case ErrorOperationAborted when _cancellationToken.IsCancellationRequested:
                {
                    _tcs.TrySetCanceled();

                    break;
                }
                default:
                {
                    SetTaskExceptionCode(errorCode);

                    break;
                }
            }
        }

        /// <summary>Represents the method that is called when an asynchronous I/O operation completes.</summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="numBytes">The number bytes.</param>
        /// <param name="nativeOverlapped">The native overlapped.</param>
        private unsafe void IOCompletionCallback(UInt32 errorCode, UInt32 numBytes, NativeOverlapped* nativeOverlapped)
        {
            SetTaskCompletionBasedOnErrorCode(errorCode);
        }

        private void SetTaskExceptionCode(UInt32 code)
        {
            // Wraps the Win32 code into a failing HRESULT, for example 5 becomes 0x80070005.
            var hr = HRESULT.Make(true, HRESULT.FacilityCode.FACILITY_WIN32, code);
            try
            {
                // ThrowIfFailed throws for a failing HRESULT; the Win32Exception covers a code
                // that does not map to failure.
                hr.ThrowIfFailed();
                throw new System.ComponentModel.Win32Exception(hr.Code);
            }
            catch (Exception e)
            {
                // TrySetException, since OnCancel and the completion callback can both settle the
                // same task.
                _tcs.TrySetException(e);
            }
        }

        private void SetTaskExceptionCode(Int32 code)
        {
            SetTaskExceptionCode((UInt32) code);
        }

        /// <summary>
        /// Lets tests inject a fake IOverlappedAsyncImpl.
        /// </summary>
        internal static OverlappedAsync CreateOverlappedAsyncForTesting(IOverlappedAsyncImpl impl, SafeFileHandle safeFileHandle,  Func<nint, HRESULT> overlappedFunc, CancellationToken ct)
        {
            return new OverlappedAsync(impl, safeFileHandle, overlappedFunc, ct);
        }
    }
}
