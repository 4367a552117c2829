using System;
using System.Diagnostics;

namespace Comet.Common.Utilities
{
	/// <summary>
	/// A utility class for doing various environment related methods
	/// </summary>
	public static class EnvironmentUtil
	{
		/// <summary>
		/// Gets the value of the specified environment variable.
		/// </summary>
		/// <remarks>
		/// Environment variables are sometimes stored at a higher level than our process. This can occur when
		/// environment variables are stored to the user's profile.
		/// 
		/// Example: DEVMODE set on somebody's user profile. Do not rely on their current process being relaunched
		/// before they changed the setting of the DEVMODE environment variable.
		/// 
		/// This method will attempt to find the value first at the Process level, then the User level, eventually,
		/// the Machine level if the value remains null.
		/// </remarks>
		/// <returns>The value of the specified environment variable, or null.</returns>
		public static string? GetEnvironmentVariable(string variableName)
		{
			// Order decides precedence: a process value wins over a user value, and a user value
			// wins over a machine value. The user and machine values are read from the registry,
			// so a change made in the profile after launch is still seen.
			return Environment.GetEnvironmentVariable(variableName, EnvironmentVariableTarget.Process) ??
				Environment.GetEnvironmentVariable(variableName, EnvironmentVariableTarget.User) ??
				Environment.GetEnvironmentVariable(variableName, EnvironmentVariableTarget.Machine);
		}

		/// <summary>
		/// Gets the unique identifier for the current running process
		/// </summary>
		/// <returns>The current process Id</returns>
		public static int GetCurrentProcessId()
		{
			using System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
			// The Process object is disposed once the Id has been read.
			return currentProcess.Id;
		}
	}
}
