/*
 * Declares an asynchronous attempt to shut the product down gracefully within a timeout.
 */
using System;
using System.Threading.Tasks;

namespace Comet.Common.Utilities.Process;

public interface IWindowsProductProcessUtils
{
    Task TryShutdownProductGracefullyAsync(TimeSpan timeout);
}
