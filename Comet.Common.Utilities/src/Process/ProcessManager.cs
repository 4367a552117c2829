/*
 * Tracks a set of operating-system processes by id and keeps a data object for each. A process is
 * registered by Add, which records it, raises an added event, and gathers version, bitness and
 * parent id on a background task. A timer every 5 seconds marks processes that have disappeared as
 * exited. It removes exited entries after a grace period. Events run on the thread pool, so
 * handlers may run concurrently and out of order. Dispose stops the timer, disposes every entry
 * and makes later calls return failure values.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Comet.Common.Utilities.Process
{
    using Process = System.Diagnostics.Process;

    public sealed class ProcessManager : IProcessManager, IDisposable
    {
        /// <summary>
        /// Runs EvaluateProcesses every _evaluateProcessesTimerInterval milliseconds, starting one
        /// interval after construction.
        /// </summary>
        private Timer _evaluateProcessesTimer;
        /// <summary>
        /// Shared by callers and the timer thread. Every add, lookup and removal goes through this
        /// concurrent dictionary.
        /// </summary>
        private readonly ConcurrentDictionary<int, ProcessDataInternal> _procId_to_procData = new ConcurrentDictionary<int, ProcessDataInternal>();
        private bool m_disposed;
        /// <summary>
        /// Backing value for Disposed, read and written with Interlocked so the timer and caller
        /// threads see the current state.
        /// </summary>
        private long _disposedLong;
        private readonly long _evaluateProcessesTimerInterval = 5000;
        private readonly bool _getInBackground = true;
        /// <summary>
        /// Time in milliseconds an exited process stays tracked before the timer removes it.
        /// Negative values become 0.
        /// </summary>
        public int WaitToRemoveExitedProcesses { get; private set; }

        public event EventHandler<ProcessEventArgs> ProcessAdded;
        public event EventHandler<ProcessEventArgs> ProcessUpdated;
        public event EventHandler<ProcessEventArgs> ProcessExited;
        public event EventHandler<ProcessEventArgs> ProcessRemoved;

        public ProcessManager(int waitToRemoveExitedProcesses)
        {
            WaitToRemoveExitedProcesses = waitToRemoveExitedProcesses < 0 ? 0 : waitToRemoveExitedProcesses;
            _evaluateProcessesTimer = new Timer(EvaluateProcesses, null, _evaluateProcessesTimerInterval, _evaluateProcessesTimerInterval);
        }

        public AddResult Add(int processId)
        {
            return Add(processId, null);
        }

        /// <summary>
        /// Returns Added for a new entry and Exists when a live entry already has this id. A stale
        /// exited entry is replaced. Any exception, such as GetProcessById failing for an id with
        /// no running process, removes the entry without a removal event and returns Error.
        /// </summary>
        public AddResult Add(int processId, string altProcName)
        {
            if (Disposed) return AddResult.ClassDisposed;
            if (processId < 0) return AddResult.DoesNotExist;
            AddResult result;
            try
            {
                ProcessDataInternal newProcData = new ProcessDataInternal(processId);
                // GetOrAdd returns either newProcData or the entry another call stored first. A
                // reference comparison tells which one won.
                var addedProcData = _procId_to_procData.GetOrAdd(processId, newProcData);
                //expect that if they are not equal the key exists
                var added = addedProcData == newProcData;
                if (!added)
                {
                    //check if the expectation is wrong
                    if (addedProcData.Exited && Remove(processId))
                    {
                        // TryAdd can still lose if another thread adds the same id between the
                        // removal and this call, and then the result is Exists.
                        added = _procId_to_procData.TryAdd(processId, newProcData);
                    }
                }
                if (added)
                {
                    result = AddResult.Added;
                    //must be done before the event is fired or else the IProcessManagerEventArgs.ProcessExists will return false when queried
                    newProcData.IsInDictionary = true;
                    newProcData.InitializationStatus = ProcessDataInternal.Status.Initializing;
                    Process proc = Process.GetProcessById(processId);
                    // Registers FireExitedEvent so the data object can raise the exited event for
                    // this process.
                    newProcData.SetProcess(proc, FireExitedEvent);
                    FireAddedEvent(newProcData);
                    if (_getInBackground)
                    {
                        // Starts gathering details in the background. TryGet waits for this to
                        // finish before handing out data.
                        Task.Factory.StartNew(() => GetProcessInfo(newProcData, proc));
                    }
                    else
                    {
                        GetProcessInfo(newProcData, proc);
                    }
                }
                else
                {
                    result = AddResult.Exists;
                }
                if (altProcName != null)
                {
                    addedProcData.SetAlternateProcessName(altProcName);
                }
            }
            catch
            {
                Remove(processId, false);
                result = AddResult.Error;
            }
            return result;
        }

        public bool Remove(int processId)
        {
            return Remove(processId, true);
        }

        /// <summary>
        /// notify is false only for the cleanup after a failed Add, so no removal event follows an
        /// add that did not succeed.
        /// </summary>
        private bool Remove(int processId, bool notify)
        {
            if (Disposed) return false;
            if (processId < 0) return false;
            var success = _procId_to_procData.TryRemove(processId, out ProcessDataInternal procData);

            if (success && procData != null)
            {
                // Cleared before the removal event and before the background GetProcessInfo
                // finishes, so a late gather skips its updated event for a removed entry.
                procData.IsInDictionary = false;
                if (notify)
                {
                    FireRemovedEvent(procData);
                }
                // The entry is disposed on a separate task, after the event was queued with its
                // data object.
                Task.Factory.StartNew(() => procData.Dispose());
            }

            return success;
        }

        /// <summary>
        /// Can block until background gathering for the entry completes. Returns true only when the
        /// entry exists and exposes a non-null data object.
        /// </summary>
        public bool TryGet(int processId, [NotNullWhen(true)] out ProcessData outProcessData)
        {
            outProcessData = default;
            if (Disposed) return false;
            if (processId < 0) return false;
            if (_procId_to_procData.TryGetValue(processId, out ProcessDataInternal procData))
            {
                if (_getInBackground)
                {
                    procData.WaitForDataGatheringCompletion();
                }
                outProcessData = procData.ProcessDataObject;
            }
            return outProcessData != null;
        }

        public bool AddAndTryGet(int processId, out ProcessData outProcessData)
        {
            outProcessData = default;
            var addResult = Add(processId);
            // TryGet runs only when Add reports Added or Exists, so Error and ClassDisposed return
            // false without a lookup.
            return (addResult == AddResult.Added || addResult == AddResult.Exists) && TryGet(processId, out outProcessData);
        }

        public int Count() { return _procId_to_procData.Count; }

        /// <summary>
        /// Marks newly exited processes first, so the orphan check in the same tick sees them. It
        /// removes them only if their exit time is already past the grace period.
        /// </summary>
        private void EvaluateProcesses(object state)
        {
            CheckForNewlyExitedProcesses();
            CheckForOrphanedProcesses();
        }

        private void CheckForOrphanedProcesses()
        {
            // Removal goes through the public Remove, so each entry removed here raises a removal
            // event.
            var now = DateTime.UtcNow;
            var exitedProcesses = _procId_to_procData.Where(x => x.Value.Exited);
            foreach (var item in exitedProcesses)
            {
                if (item.Value.ExitedDateTime.HasValue)
                {
                    if (now.Subtract(item.Value.ExitedDateTime.Value).TotalMilliseconds >= WaitToRemoveExitedProcesses)
                    {
                        Remove(item.Key);
                    }
                }
            }
        }

        private void CheckForNewlyExitedProcesses()
        {
            // Only entries flagged for a manual exit check are compared with the live process
            // list. Lazy loads that list only if at least one such entry exists.
            var possiblyExitedProcesses = _procId_to_procData.Where(x => x.Value.RequiresManualExitCheck && !x.Value.Exited);
            var currentlyRunningProcesses = new Lazy<Process[]>(Process.GetProcesses, false);
            foreach (var procData in possiblyExitedProcesses.Select(i => i.Value))
            {
                var proc = procData.ProcessObject;
                if (proc != null)
                {
                    var currentProcess = FindProcessInArray(proc, currentlyRunningProcesses.Value);
                    if (currentProcess == null)
                    {
                        procData.Exited = true;
                    }
                }
            }
        }

        /// <summary>
        /// Matches on id and also requires the same process name, ignoring case. A reused id that
        /// now belongs to another program therefore does not count as the tracked process.
        /// Exceptions are swallowed, and found keeps whatever value it had when the exception was
        /// thrown.
        /// </summary>
        private static Process FindProcessInArray(Process process, Process[] processes)
        {
            Process found = null;
            try
            {
                found = processes.SingleOrDefault(a => a.Id == process.Id);
                if (found != null)
                {
                    if (!process.ProcessName.Equals(found.ProcessName, StringComparison.OrdinalIgnoreCase))
                    {
                        found = null;
                    }
                }
            }
            catch { }
            return found;
        }

        private void FireAddedEvent(ProcessDataInternal processDataInternal)
        {
            FireEventHelper(ProcessAdded, processDataInternal);
        }

        private void FireUpdatedEvent(ProcessDataInternal processDataInternal)
        {
            FireEventHelper(ProcessUpdated, processDataInternal);
        }

        private void FireExitedEvent(ProcessData processData)
        {
            FireEventHelper(ProcessExited, processData);
        }

        private void FireRemovedEvent(ProcessDataInternal processDataInternal)
        {
            FireEventHelper(ProcessRemoved, processDataInternal);
        }

        private void FireEventHelper(EventHandler<ProcessEventArgs> eventHandler, ProcessDataInternal processDataInternal) => FireEventHelper(eventHandler, processDataInternal.ProcessDataObject);
        /// <summary>
        /// Nothing is raised when there are no subscribers or the data object is null. Handlers run
        /// on a thread-pool task, so this call returns before they do.
        /// </summary>
        private void FireEventHelper(EventHandler<ProcessEventArgs> eventHandler, ProcessData processDataObject)
        {
            if (eventHandler != null && processDataObject != null)
            {
                Task.Factory.StartNew(() =>
                {
                    ProcessEventArgs e = new ProcessEventArgs(processDataObject);
                    eventHandler(this, e);
                });
            }
        }

        /// <summary>
        /// The updated event fires only while the entry is still tracked, since gathering may
        /// finish after the entry was removed.
        /// </summary>
        private void GetProcessInfo(ProcessDataInternal pData, Process procObj)
        {
            TryGetProcessInfo(procObj, out FileVersionInfo versionInfo, out Exception exception, out bool? is64Bit, out int? parentProcessId);
            pData.InitializeData(versionInfo, is64Bit, parentProcessId, exception);
            if(pData.IsInDictionary)
            {
                FireUpdatedEvent(pData);
            }
        }

        /// <summary>
        /// Every output starts as null. A failure stores the exception and leaves the remaining
        /// outputs null. Id 0 returns at once with everything null.
        /// </summary>
        private static void TryGetProcessInfo(Process procObj, out FileVersionInfo procVersion, out Exception ex, out bool? is64Bit, out int? parentProcessId)
        {
            procVersion = null;
            ex = null;
            is64Bit = null;
            parentProcessId = null;
            try
            {
                var procId = procObj.Id;
                if (procId == 0)
                {
                    return;
                }
                is64Bit = Processes.IsProcess64Bit(procObj);
                // A 64-bit host, or a 32-bit host reading a process known to be 32-bit, can read
                // MainModule directly. In every other case the version comes from the executable
                // path.
                if (Environment.Is64BitProcess)
                {
                    procVersion = procObj.MainModule.FileVersionInfo;
                }
                else if (is64Bit.HasValue && !is64Bit.Value)
                {
                    procVersion = procObj.MainModule.FileVersionInfo;
                }
                else
                {
                    var exePath = Processes.GetProcessExePath(procId);
                    if(!string.IsNullOrWhiteSpace(exePath))
                    {
                        procVersion = FileVersionInfo.GetVersionInfo(exePath);
                    }
                }
                parentProcessId = Processes.GetParentProcessId(procObj);
            }
            catch (Exception e)
            {
                ex = e;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// m_disposed guards this method, and Disposed is the Interlocked flag that the other
        /// public methods check.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    if (!Disposed)
                    {
                        _evaluateProcessesTimer?.Change(Timeout.Infinite, Timeout.Infinite);
                        _evaluateProcessesTimer?.Dispose();
                        _evaluateProcessesTimer = null;
                        foreach (var entry in _procId_to_procData)
                        {
                            entry.Value.Dispose();
                        }
                        _procId_to_procData.Clear();
                        Disposed = true;
                    }
                }
                m_disposed = true;
            }
        }

        private bool Disposed
        {
            get => Interlocked.Read(ref _disposedLong) == 1;
            set
            {
                long newState = value ? 1 : 0;
                Interlocked.Exchange(ref _disposedLong, newState);
            }
        }
    }
}
