/*
 * Caps an event log message at 30,000 characters and appends a trimmed marker, so the entry stays
 * under the event log length limit.
 */
namespace Comet.Common.Utilities.Diagnostics
{
	public static class EventLogUtil
	{
		public static string TrimMessageForEventLogWriteEntry(string message)
		{
			// EventLogEntry has maximum length of 32766
			if (message.Length > 30000)
			{
				message = message.Substring(0, 30000) + " - trimmed ...";
			}
			return message;
		}
	}
}
