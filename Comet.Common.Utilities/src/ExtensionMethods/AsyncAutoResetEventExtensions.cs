/*
 * Adds a timeout to waits on an auto-reset event. The main overload links the caller's token with
 * a source that cancels itself after the timeout, so either one ends the wait. The shorter
 * overload passes no caller token.
 */
using Nito.AsyncEx;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Comet.Common.Utilities.ExtensionMethods
{
  public static class AsyncAutoResetEventExtensions
  {
    public static async Task WaitAsync(this AsyncAutoResetEvent self, CancellationToken cancellationToken, TimeSpan timeout)
    {
      using (var timeoutToken = new CancellationTokenSource())
      {
        using (CancellationTokenSource compositeSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutToken.Token))
        {
          try
          {
            timeoutToken.CancelAfter(timeout);
            await self.WaitAsync(compositeSource.Token).ConfigureAwait(false);
          }
          catch (OperationCanceledException)
          {
            // The caller's own cancellation is rethrown first. Only a cancellation from the timer
            // becomes the "timed out" exception.
            cancellationToken.ThrowIfCancellationRequested();
            throw new OperationCanceledException("The operation timed out");
          }
        }
      }
    }

    public static Task WaitAsync(this AsyncAutoResetEvent self, TimeSpan timeout)
    {
      return self.WaitAsync(CancellationToken.None, timeout);
    }
  }
}
