using System;
using System.Diagnostics;
using System.Linq;

namespace Comet.Common.Utilities.Diagnostics
{
	public static class DebugUtil
	{
		private const string _testAssemblyName = "Microsoft.VisualStudio.TestPlatform";

		public static bool IsDebug { get; } =
#if DEBUG
			true;
#else
			false;
#endif

		[Conditional("DEBUG")]
		public static void AssertExceptForWhenRunningTests(bool condition)
		{
			if (!IsRunningInUnitTest())
			{
				Debug.Assert(condition);
			}
		}

		[Conditional("DEBUG")]
		public static void AssertExceptForWhenRunningTests(bool condition, string message)
		{
			if (!IsRunningInUnitTest())
			{
				Debug.Assert(condition, message);
			}
		}

		private static bool IsRunningInUnitTest()
		{
			return AppDomain.CurrentDomain.GetAssemblies().Any(a =>
				a.FullName.StartsWith(_testAssemblyName, StringComparison.Ordinal));
		}

		[Conditional("DEBUG")]
		public static void ShowDebugOnlyErrorDialogInSeparateProcess(string message, int? timeToWaitBeforeAutoDismiss = 20)
		{
			var timeoutArg = "";
			if (timeToWaitBeforeAutoDismiss != null)
			{
				timeoutArg = $"/TIME:{timeToWaitBeforeAutoDismiss.Value}";
				message = $"(This message will auto dismiss in {timeToWaitBeforeAutoDismiss.Value} seconds)\n\n" + message;
			}

			if (message.Length > 1000)
			{
				message = message.Substring(0, 1000) + "\n...[TRUNCATED]...";
			}

			var messageEscaped = EscapeForCommandLine(message)
				.Replace("\n", "&echo.")
				.Replace("\r", "&echo.");

			var args = "/c \"@(echo " + messageEscaped + ")|@msg * " + timeoutArg + "\"";
			System.Diagnostics.Process.Start("cmd", args);
		}

		private static string EscapeForCommandLine(string s)
		{
			return EscapeCharactersWithCarets(s.Replace("^", "^^"),
						"&", "(", ")", "<", ">", "|");
		}

		private static string EscapeCharactersWithCarets(string stringToEscape, params string[] charsToEscape)
		{
			foreach (var charToEscape in charsToEscape)
			{
				stringToEscape = EscapeCharacterWithCarets(stringToEscape, charToEscape);
			}

			return stringToEscape;
		}

		private static string EscapeCharacterWithCarets(string stringToEscape, string charToEscape)
		{
			return stringToEscape.Replace(charToEscape, "^^^" + charToEscape);
		}
	}
}
