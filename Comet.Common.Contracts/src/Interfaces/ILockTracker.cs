/*
 * Lock tracking: update locks by path or by process id, delete locks by path, and raise events
 * when lock state changes or is recalculated.
 */
using System;

namespace Comet.Common.Contracts.Interfaces;

public interface ILockTracker
{
    void UpdateLocks(string path, bool isInit = false);

    void UpdateLocks(int processId);

    void DeleteLocks(string path);

    event EventHandler<LockStateEventArgs> LockStateChanged;

    event EventHandler<LockStateEventArgs> LockStateRecalculated;
}
