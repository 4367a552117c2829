/*
 * An exception naming a running process. The constructor checks the name with Check.IsNotNull
 * before storing it, and passes no message, so the base default applies.
 */
using System;
using Autodesk.Extensions;

namespace Comet.Common.Utilities.Exceptions
{
	public sealed class ProductRunningException : Exception
	{
		public string ProcessName { get; }

		public ProductRunningException(string dcProcessName)
		{
			Check.IsNotNull(dcProcessName, nameof(dcProcessName));
			ProcessName = dcProcessName;
		}
	}
}
