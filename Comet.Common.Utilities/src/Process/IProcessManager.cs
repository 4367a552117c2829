namespace Comet.Common.Utilities.Process;

using System;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Contract for a static process manager initialized
/// based upon relevant call site patterns. This implementation is agnostic
/// to any caller specific use-case but would support a call patterns such as:
/// if for example, an applciation has a main service and a utility service, both of which
/// incur event driven feedback, where a CadMonitor and a GuiMonitor would separately register
/// the utility servce process Id to their loops to receive TerminatedUnexpectedly events, or
/// retry based upon a process start event.
///
/// GuiMonitor.CurrentServiceProcessIds.Add(processId)
///     => ProcessManager.Instance.Add(processId)
///             => MessageProcessor.Instance.Subscribe(processId)
///
///     => raises processid Started and processId Running
/// CadMonitor.CurrentServiceProcessIds.Add(processId)
///     => ProcessManager.Instance.Add(processId, "Cad.Monitor")
///             => MessageProcessor.Instance.Subscribe(processId)
///
///     => raises processid Started and processId Running
/// ProcessManager.Instance
///     : IDisposable
///     : ProcessEventManager.Instance.TerminatedUnexpectedly += Terminated
///
/// MessageProcessor.Instance...
/// </summary>
public interface IProcessManager : IDisposable
{
    /// <summary>
    /// The altProcName overload lets a caller register a process under another name.
    /// </summary>
    AddResult Add(int processId);

    AddResult Add(int processId, string altProcName);

    bool Remove(int processId);

    /// <summary>
    /// outProcessData is not null only when this returns true.
    /// </summary>
    bool TryGet(int processId, [NotNullWhen(true)] out ProcessData? outProcessData);

    /// <summary>
    /// Unlike TryGet, the out value carries no not-null annotation for the true case.
    /// </summary>
    bool AddAndTryGet(int processId, out ProcessData outProcessData);

    int Count();

    /// <summary>
    /// Subscribers see a process's lifecycle through Added, Updated, Exited and Removed.
    /// </summary>
    event EventHandler<ProcessEventArgs> ProcessAdded;

    event EventHandler<ProcessEventArgs> ProcessUpdated;

    event EventHandler<ProcessEventArgs> ProcessExited;

    event EventHandler<ProcessEventArgs> ProcessRemoved;
}
