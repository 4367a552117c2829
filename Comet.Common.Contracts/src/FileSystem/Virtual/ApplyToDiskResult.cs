/*
 * Provides apply-to-disk outcomes: a single shared success object that reports true, and a public
 * Failure type that wraps an exception and reports false.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public static class ApplyToDiskResult
    {
        /// <summary>
        /// Success is private, so this shared instance is the only success result callers can
        /// obtain.
        /// </summary>
        public static IApplyToDiskResult SuccessResult { get; } = new Success();

        private sealed class Success : IApplyToDiskResult
        {
            bool IApplyToDiskResult.Success => true;
        }

        public sealed class Failure : IApplyToDiskFailureResult
        {
            public Failure(System.Exception exception)
            {
                Autodesk.Extensions.Check.IsNotNull(exception, nameof(exception));
                this.Exception = exception;
            }

            public bool Success => false;

            public System.Exception Exception { get; }

            public bool Expected { get; }
        }
    }
}
