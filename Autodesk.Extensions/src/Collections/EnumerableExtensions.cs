using System;
using System.Collections.Generic;

namespace Autodesk.Extensions.Collections
{
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Runs the action on each item, in order.
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			Check.IsNotNull(source, nameof(source));
			Check.IsNotNull(action, nameof(action));

			foreach (var item in source)
			{
				action(item);
			}
		}
	}
}
