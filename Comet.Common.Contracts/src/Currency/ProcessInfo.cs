/*
 * Immutable pairing of an executable path with a process id; neither is validated.
 */
namespace Comet.Common.Contracts.Currency
{
    public sealed class ProcessInfo
    {
        public ProcessInfo(string path, int processId)
        {
            Path = path;
            ProcessId = processId;
        }

        public string Path { get; }
        public int ProcessId { get; }
    }
}
