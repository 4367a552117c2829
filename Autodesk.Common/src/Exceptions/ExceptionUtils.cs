using System;

namespace Autodesk.Common.Exceptions
{
	public static class ExceptionUtils
	{
		/// <summary>
		/// Returns the value, or throws InvalidOperationException naming the value and the member
		/// that needed it when it is null.
		/// </summary>
		public static T GetNonNullOrThrow<T>(this T value, string valueName, string context) where T : class
		{
			return value ?? throw new InvalidOperationException($"{valueName} is null in {context}.");
		}
	}
}
