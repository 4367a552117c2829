/*
 * Lock checks: a nullable answer on whether to query the processes using a path, and that query's
 * ProcessInfo results.
 */
using System.Collections.Generic;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces;

public interface ILockCheck
{
    bool? ShouldGetProcessesUsingFile(string path);
    IEnumerable<ProcessInfo> GetProcessesUsingFile(string path);
}
