using System.Diagnostics.CodeAnalysis;

namespace NullableReferenceTypesSupport
{
	/// <summary>
	/// See https://github.com/dotnet/runtime/issues/45010
	/// Mark a String argument as being allowed to be provided Null
	/// this won't effect the compiler but tricks the Program Analyser.
	/// </summary>
	internal static class String
	{
		/// <summary>
		/// Forwards to string.IsNullOrEmpty; a false result tells flow analysis the argument is not
		/// null, so callers need no null check afterwards.
		/// </summary>
		public static bool IsNullOrEmpty([NotNullWhen(false)] string value) => string.IsNullOrEmpty(value);

		public static bool IsNullOrWhiteSpace([NotNullWhen(false)] string value) => string.IsNullOrWhiteSpace(value);
	}
}
