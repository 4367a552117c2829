/*
 * Event data naming a locked path and the processes holding the lock. A null for either argument
 * throws ArgumentNullException, while an empty process sequence is accepted and kept as given.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Comet.Common.Contracts.Currency;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.Interfaces
{
    public sealed class LockStateEventArgs : EventArgs
    {
        public LockStateEventArgs(string path, IEnumerable<ProcessInfo> lockingProcesses)
        {
            Path = path ?? throw new ArgumentNullException(nameof(path));
            LockingProcesses = lockingProcesses ?? throw new ArgumentNullException(nameof(lockingProcesses));
        }

        public string Path { get; }

        public IEnumerable<ProcessInfo> LockingProcesses { get; }
    }
}
