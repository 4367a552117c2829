/*
 * Argument guards that throw the standard argument exceptions naming the parameter; they return
 * nothing, so callers use them as statements before they use the argument.
 */
using System;

namespace Autodesk.Extensions
{
	/// <summary>
	/// Argument guards. Each throws with the argument's name when the value breaks the rule.
	/// </summary>
	public static class Check
	{
		public static void IsNotNull<T>(T value, string argumentName)
		{
			// For a value type T this test is false unless T is a nullable with no value, so
			// non-nullable structs always pass.
			if (value == null)
			{
				throw new ArgumentNullException(argumentName);
			}
		}

		public static void IsNotNullOrWhitespace(string value, string argumentName)
		{
			IsNotNull(value, argumentName);
			if (string.IsNullOrWhiteSpace(value))
			{
				throw new ArgumentException("The value must not be empty or white space.", argumentName);
			}
		}

		public static void IsPositive(long value, string argumentName)
		{
			if (value <= 0)
			{
				throw new ArgumentOutOfRangeException(argumentName, value, "The value must be greater than zero.");
			}
		}

		public static void IsPositiveOrZero(long value, string argumentName)
		{
			if (value < 0)
			{
				throw new ArgumentOutOfRangeException(argumentName, value, "The value must not be negative.");
			}
		}
	}
}
