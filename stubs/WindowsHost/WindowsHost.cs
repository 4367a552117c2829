// Stand-in for the Windows host. Mono on Linux reports Linux, and the program's own platform check
// then refuses to start; this launcher runs the program in a new application domain whose
// RuntimeInformation reports Windows, with the per-user Windows environment variables that the code
// expands pointed at this machine's folders, and returns the program's exit code.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace WindowsHost
{
	public static class Launcher
	{
		public const string ProgramFileName = "ResetDesktopConnector.exe";

		public static int Main(string[] args)
		{
			var program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ProgramFileName);
			return Run(program, args);
		}

		/// <summary>Runs the program at programPath with args, as on Windows, and returns its exit code.</summary>
		public static int Run(string programPath, string[] args)
		{
			PrepareMachine();

			var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(Path.GetFullPath(programPath)) };
			var domain = AppDomain.CreateDomain("Windows", null, setup);
			try
			{
				domain.DoCallBack(ReportWindows);
				return domain.ExecuteAssembly(programPath, args);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		/// <summary>
		/// What the host provides beside the platform: the per-user variables and the extended-length
		/// path prefix. Variables already set are kept.
		/// </summary>
		public static void PrepareMachine()
		{
			LinkExtendedLengthPrefix();
			SetIfMissing("userprofile", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
			SetIfMissing("localappdata", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
		}

		/// <summary>Makes RuntimeInformation of the calling application domain report Windows.</summary>
		public static void ReportWindows()
		{
			typeof(RuntimeInformation)
				.GetField("_osPlatform", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, OSPlatform.Windows);
		}

		/// <summary>
		/// Windows reads "\\?\C:\dir" (the extended-length prefix) as "C:\dir". Under MONO_IOMAP such a
		/// path becomes "/?/dir", so "/?" is made a link to "/" (where the user may create it).
		/// </summary>
		static void LinkExtendedLengthPrefix()
		{
			if (Path.DirectorySeparatorChar == '/' && !Directory.Exists("/?"))
			{
				symlink("/", "/?");
			}
		}

		[DllImport("libc", SetLastError = true)]
		static extern int symlink(string target, string linkPath);

		static void SetIfMissing(string name, string value)
		{
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name)))
			{
				Environment.SetEnvironmentVariable(name, value);
			}
		}
	}
}
