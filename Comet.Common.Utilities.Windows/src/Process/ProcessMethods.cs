using System.Diagnostics;
using System.Linq;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Utilities.Process
{
	/// <summary>
	/// The static Process API behind IProcessMethods; every process comes back wrapped as IProcess.
	/// </summary>
	public sealed class ProcessMethods : IProcessMethods
	{
		public IProcess Start(string fileName, string arguments) => Wrap(System.Diagnostics.Process.Start(fileName, arguments));

		public IProcess Start(string filename) => Wrap(System.Diagnostics.Process.Start(filename));

		public IProcess Start(ProcessStartInfo startInfo) => Wrap(System.Diagnostics.Process.Start(startInfo));

		public IProcess[] GetProcessesByName(string name) => System.Diagnostics.Process.GetProcessesByName(name).Select(Wrap).ToArray();

		public IProcess GetCurrentProcess() => Wrap(System.Diagnostics.Process.GetCurrentProcess());

		public IProcess GetProcessById(int processId) => Wrap(System.Diagnostics.Process.GetProcessById(processId));

		public IProcess[] GetProcesses() => System.Diagnostics.Process.GetProcesses().Select(Wrap).ToArray();

		// Start returns null when it reused a process (for example a document opened in a running
		// program); that stays null.
		static IProcess Wrap(System.Diagnostics.Process process) => process?.ToIProcess();
	}
}
