namespace NullableReferenceTypesSupport
{
	using System.Diagnostics.CodeAnalysis;

	// This file is a copy of required Net 5 & 6 methods with notnull check
	// https://github.com/dotnet/runtime/blob/1939872bb3bde3f2f9146fb91361cf717ac35905/src/libraries/Common/src/System/String.Split.cs
	// https://github.com/dotnet/runtime/blob/1939872bb3bde3f2f9146fb91361cf717ac35905/src/libraries/Common/src/System/String.cs#L315

	internal static class String
	{

		// ReSharper disable once CheckNamespace
		public static bool IsNullOrEmpty([NotNullWhen(false)] string? value) => string.IsNullOrEmpty(value);

		// ReSharper disable once CheckNamespace
		public static bool IsNullOrWhiteSpace([NotNullWhen(false)] string? value) => string.IsNullOrWhiteSpace(value);
	}

}
