using System;
using System.Collections.Generic;
using Autodesk.Common.Logging;
using JetBrains.Annotations;

namespace Comet.Common.Utilities.Logging
{
	/// <summary>
	/// Logger for testing purposes
	/// </summary>
	/// <seealso cref="Autodesk.Common.Logging.ILogger" />
	/// <seealso cref="Autodesk.Common.Logging.IPerformanceLog" />
	[PublicAPI]
	public sealed class EmptyLogger : ILogger, IPerformanceLog
	{
		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unaged resources.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Adds the custom properties.
		/// </summary>
		/// <param name="customProperties">The custom properties.</param>
		public void AddCustomProperties(IEnumerable<KeyValuePair<string, string>> customProperties)
		{
		}

		/// <summary>
		/// Creates the context logger.
		/// </summary>
		/// <param name="tags">The tags.</param>
		/// <param name="contextProperties">The context properties.</param>
		/// <returns>Logger</returns>
		public ILogger CreateContextLogger(IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> contextProperties)
		{
			// Returns the same instance, so context, performance and merged loggers all discard
			// output too.
			return this;
		}

		/// <summary>
		/// Creates the performance log.
		/// </summary>
		/// <param name="logType">Type of the log.</param>
		/// <param name="tags">The tags.</param>
		/// <param name="customProperties">The custom properties.</param>
		/// <param name="messageTemplate">The message template.</param>
		/// <param name="propertyValues">The property values.</param>
		/// <returns>A performance log</returns>
		public IPerformanceLog CreatePerformanceLog(LogType logType, IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> customProperties, string messageTemplate, params object[] propertyValues)
		{
			// Works as a performance log because this class implements IPerformanceLog itself.
			return this;
		}

		/// <summary>
		/// Logs the specified log type.
		/// </summary>
		/// <param name="logType">Type of the log.</param>
		/// <param name="messageTemplate">The message template.</param>
		/// <param name="propertyValues">The property values.</param>
		public void Log(LogType logType, string messageTemplate, params object[] propertyValues)
		{
		}

		/// <summary>
		/// Logs the specified log type.
		/// </summary>
		/// <param name="logType">Type of the log.</param>
		/// <param name="customProperties">The custom properties.</param>
		/// <param name="messageTemplate">The message template.</param>
		/// <param name="propertyValues">The property values.</param>
		public void Log(LogType logType, IEnumerable<KeyValuePair<string, string>> customProperties, string messageTemplate, params object[] propertyValues)
		{
		}

		/// <summary>
		/// Logs the specified log type.
		/// </summary>
		/// <param name="logType">Type of the log.</param>
		/// <param name="tags">The tags.</param>
		/// <param name="customProperties">The custom properties.</param>
		/// <param name="messageTemplate">The message template.</param>
		/// <param name="propertyValues">The property values.</param>
		public void Log(LogType logType, IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> customProperties, string messageTemplate, params object[] propertyValues)
		{
		}

		/// <summary>
		/// Logs the specified log type.
		/// </summary>
		/// <param name="logType">Type of the log.</param>
		/// <param name="tags">The tags.</param>
		/// <param name="customProperties">The custom properties.</param>
		/// <param name="ex">The exception.</param>
		/// <param name="messageTemplate">The message template.</param>
		/// <param name="propertyValues">The property values.</param>
		public void Log(LogType logType, IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> customProperties, Exception ex, string messageTemplate, params object[] propertyValues)
		{
		}

		/// <summary>
		/// Merges the loggers.
		/// </summary>
		/// <param name="sourceLogger">The source logger.</param>
		/// <returns>A logger</returns>
		public ILogger MergeLoggers(ILogger sourceLogger)
		{
			// The source logger is ignored, so merging never restores any output.
			return this;
		}
	}
}
