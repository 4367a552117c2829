/*
 * Process access that returns IProcess wrappers: start by file, by file and arguments, or by
 * ProcessStartInfo; find by name, by id, the current process, or all processes.
 */
namespace Comet.Common.Contracts.Interfaces;

public interface IProcessMethods
{
    IProcess Start(string fileName, string arguments);
    IProcess Start(string filename);
    IProcess Start(System.Diagnostics.ProcessStartInfo startInfo);
    IProcess[] GetProcessesByName(string name);
    IProcess GetCurrentProcess();
    IProcess GetProcessById(int processId);
    IProcess[] GetProcesses();
}
