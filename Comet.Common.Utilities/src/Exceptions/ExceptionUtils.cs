using System;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.ExtensionMethods;

namespace Comet.Common.Utilities.Exceptions
{
    public static class ExceptionUtils
    {
        public static Exception GetFirstSourceException(AggregateException ex)
        {
            // Flatten merges nested aggregates; only the first leaf is returned and the others are
            // dropped. Capture followed by SourceException just gives back that same exception
            // object.
            return ExceptionDispatchInfo.Capture(ex.Flatten().InnerException).SourceException;
        }

        public static Exception GetFirstSourceException(Exception ex)
        {
            // Non-aggregate exceptions are returned unchanged, including their own inner
            // exceptions.
            return ex is AggregateException aggregateException ? GetFirstSourceException(aggregateException) : ex;
        }

        public static string GetAnalyticsShortMessage(this Exception ex)
        {
            // The analytics message falls back to Message when an expected exception has no
            // AnalyticsMessage set.
            return ex is IExpectedException iex ? iex.AnalyticsMessage ?? ex.Message : ex.Message;
        }

        /// <summary>
        /// Walks the whole exception tree, checking every branch of an aggregate and then the
        /// InnerException chain. It returns true on the first disk-full match and false when it
        /// reaches null.
        /// </summary>
        public static bool IsInsufficientDiskSpace(Exception ex)
        {
            if (ex == null)
            {
                return false;
            }

            if (ex is AggregateException aggregateException)
            {
                return aggregateException.Flatten().InnerExceptions.Any(IsInsufficientDiskSpace);
            }

            if (ex is Win32Exception win32Exception)
            {
                // NativeErrorCode for ERROR_DISK_FULL and ERROR_HANDLE_DISK_FULL
                if (win32Exception.NativeErrorCode == 112 || win32Exception.NativeErrorCode == 39)
                {
                    return true;
                }
            }

            // These are the HRESULT forms of the disk-full codes, which lets exceptions that are
            // not Win32Exception, such as IOException, match too. -2147024784 is 0x80070070, i.e.
            // the Win32 code 112 wrapped as an HRESULT.
            if (ex.HResult == -2147024857 /*ERROR_HANDLE_DISK_FULL*/ ||
                ex.HResult == -2147024784 /*ERROR_DISK_FULL*/ ||
                ex.HResult == -1073741697 /*STATUS_DISK_FULL*/)
            {
                return true;
            }

            return IsInsufficientDiskSpace(ex.InnerException);
        }

        /// <summary>
        /// Follows only the InnerException chain. The inner list of an AggregateException beyond
        /// its first item is not searched. The outermost match wins.
        /// </summary>
        public static TException FindExceptionOfTypeRecursive<TException>(Exception ex)
            where TException : class
        {
            if (ex == null)
            {
                return null;
            }

            if (ex is TException result)
            {
                return result;
            }

            return FindExceptionOfTypeRecursive<TException>(ex.InnerException);
        }

        public static string GetAnalyticsLongMessage(this Exception ex)
        {
            // Includes the full ToString, with stack trace and inner exceptions, prefixed by the
            // error code for expected exceptions.
            return ex is IExpectedException iex ? $"Code={iex.ErrorCode}, {ex}" : ex.ToString();
        }

        /// <summary>
        /// Known programming exception handling matching contract of similarly-named method in Propel.
        ///
        /// Please note that this method catches an obviously broad set of exceptions types and *should be avoided
        /// when possible.* It obfuscates information regarding what specific exception types you
        /// expect to observe in the current context. Handlers that use this method are simultaneously
        /// filtering for a variety of specific exception types and other unknown cases. Opt for a catch or filter
        /// statement that explicitly specifies the type or types actually expected for their given context.
        ///
        /// see also: https://stackoverflow.com/questions/913772/handling-exceptions-that-could-be-thrown
        /// and https://stackoverflow.com/questions/256677/exceptions-comprehensive-list-of-exceptions-to-catch
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        [Obsolete("Catch specific exception types rather than using IsKnownProgrammingException as a broad filter. See remarks.")]
        public static bool IsKnownProgrammingException(Exception ex) =>
            ex is NullReferenceException ||
            ex is ArgumentException ||
            ex is InvalidOperationException ||
            ex is NotSupportedException ||
            ex is InvalidCastException ||
            ex is IndexOutOfRangeException ||

            // These exception types cannot specifically or reliably caught by our code.
            // When possible, we should avoid catching them, instead allow the application
            // to crash (or the debugger to pause) where these issues occur. They should be fixed, and
            // conditions should be asserted, to prevent such behaviors in the first place.
            // It is arguable whether or not to include them in this catch, but, to remain
            // consistent with the legacy behaviors of older code bases, they are included here.
            ex is AccessViolationException ||
            ex is StackOverflowException ||
            ex is OutOfMemoryException ||

            // Lesser-known, more rare exception cases that are developer/programmer-induced
            ex is OverflowException ||
            ex is ArithmeticException ||
            ex is ArrayTypeMismatchException ||
            ex is BadImageFormatException ||
            ex is DivideByZeroException ||
            ex is FormatException ||
            ex is MissingMemberException ||

            // Interop exceptions
            ex is System.Runtime.InteropServices.COMException ||
            ex is System.Runtime.InteropServices.SEHException ||

            // AppDomain exceptions
            ex is AppDomainUnloadedException ||
            ex is CannotUnloadAppDomainException ||

            // Developer/programmer exceptions that we don't usually encounter
            ex is NotImplementedException ||
#pragma warning disable CS0618 // Type or member is obsolete
            ex is InsufficientExecutionStackException ||
#pragma warning restore CS0618 // Type or member is obsolete
            ex is InvalidProgramException ||
            ex is InvalidTimeZoneException ||
            ex is MulticastNotSupportedException ||
            ex is RankException ||
            ex is TimeZoneNotFoundException ||
            ex is TypeLoadException ||
            ex is TypeInitializationException ||
            ex is TypeUnloadedException;

        /// <summary>
        /// Executes the provided function and, on failure, invokes the provided action.
        /// The original exception will be propagated to the caller.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="func"></param>
        /// <param name="onException"></param>
        /// <returns></returns>
        public static T ExecuteOrOnException<T>(Func<T> func, Action onException)
        {
            // Both handlers run before the exception leaves. If onException throws, its exception
            // replaces the original one.
            try
            {
                return func();
            }
            catch
            {
                onException();
                throw;
            }
        }

        public static void IgnoreExceptions(Action action, Func<Exception, bool> shouldIgnoreException)
        {
            // The true passed here is a dummy return value, needed only to reuse the generic
            // overload.
            IgnoreExceptions(() => { action(); return true; }, shouldIgnoreException, true);
        }

        public static T IgnoreExceptions<T>(Func<T> func, Func<Exception, bool> shouldIgnoreException, T defaultReturnValue)
        {
            try
            {
                return func();
            }
            catch (Exception ex) when (shouldIgnoreException(ex))
            {
                return defaultReturnValue;
            }
        }

        public static async System.Threading.Tasks.Task<T> IgnoreExceptionsAsync<T>(Func<System.Threading.Tasks.Task<T>> func, Func<Exception, bool> shouldIgnoreException, T defaultReturnValue)
        {
            try
            {
                return await func();
            }
            catch (Exception ex) when (shouldIgnoreException(ex))
            {
                return defaultReturnValue;
            }
        }

        /// <summary>
        /// TException is not constrained to Exception, so a non-exception type argument makes the
        /// filter never match and nothing is ignored.
        /// </summary>
        public static T IgnoreExceptionsOfType<T, TException>(Func<T> func)
        {
            return IgnoreExceptions(func, e => e is TException, defaultReturnValue: default(T));
        }

        public static T WrapExceptions<T>(Func<T> work, string message, Func<Exception, bool> shouldWrapException, Func<string, Exception, Exception> wrap)
        {
            try
            {
                return work();
            }
            catch (Exception ex) when (shouldWrapException(ex))
            {
                // The original exception is passed to wrap so it can become the inner exception;
                // the rethrow starts a new stack trace at this point.
                throw wrap(message, ex);
            }
        }
    }
}
