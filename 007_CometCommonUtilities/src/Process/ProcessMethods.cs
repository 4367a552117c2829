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
		static IProcess Wrap(System.Diagnostics.Process process) => process == null ? null : new ProcessWrapper(process);

		sealed class ProcessWrapper : IProcess
		{
			readonly System.Diagnostics.Process _process;

			public ProcessWrapper(System.Diagnostics.Process process)
			{
				_process = process;
			}

			public void Kill() => _process.Kill();

			public string ProcessName => _process.ProcessName;

			public nint MainWindowHandle => _process.MainWindowHandle;

			public int Id => _process.Id;

			public int SessionId => _process.SessionId;

			public ProcessStartInfo StartInfo => _process.StartInfo;
		}
	}
}
