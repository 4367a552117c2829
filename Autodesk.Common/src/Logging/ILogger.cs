/*
 * Contract for a structured logger and its levels, with extension methods that shorten common
 * calls. Every shorthand ends in one of the Log overloads, so an implementation of those overloads
 * serves the shorthands as well.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.Common.Logging
{
	/// <summary>
	/// Structured logger: message templates with named placeholders, tags and custom properties.
	/// </summary>
	public interface ILogger : IDisposable
	{
		void AddCustomProperties(IEnumerable<KeyValuePair<string, string>> customProperties);

		/// <summary>
		/// Returns a new logger that carries the tags and properties; the one-argument extension
		/// below passes null for the properties.
		/// </summary>
		ILogger CreateContextLogger(IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> contextProperties);

		IPerformanceLog CreatePerformanceLog(LogType logType, IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> customProperties, string messageTemplate, params object[] propertyValues);

		void Log(LogType logType, string messageTemplate, params object[] propertyValues);

		void Log(LogType logType, IEnumerable<KeyValuePair<string, string>> customProperties, string messageTemplate, params object[] propertyValues);

		void Log(LogType logType, IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> customProperties, string messageTemplate, params object[] propertyValues);

		/// <summary>
		/// The only overload that takes an exception; Directory's helpers call it with null tags
		/// and null properties.
		/// </summary>
		void Log(LogType logType, IEnumerable<string> tags, IEnumerable<KeyValuePair<string, string>> customProperties, Exception ex, string messageTemplate, params object[] propertyValues);

		ILogger MergeLoggers(ILogger sourceLogger);
	}

	/// <summary>
	/// A timed log entry: written when it is disposed.
	/// </summary>
	public interface IPerformanceLog : IDisposable
	{
	}

	/// <summary>
	/// The members take the implicit values Trace 0 to Fatal 5 in the declared order, so reordering
	/// them changes those numbers.
	/// </summary>
	public enum LogType
	{
		Trace,
		Debug,
		Info,
		Warn,
		Error,
		Fatal,
	}

	/// <summary>
	/// The short forms callers use for one level, with or without custom properties.
	/// </summary>
	public static class LoggerExtensions
	{
		public static ILogger CreateContextLogger(this ILogger logger, IEnumerable<string> tags)
		{
			return logger.CreateContextLogger(tags, null);
		}

		public static void Info(this ILogger logger, string messageTemplate, params object[] propertyValues)
		{
			logger.Log(LogType.Info, messageTemplate, propertyValues);
		}

		/// <summary>
		/// The single property is wrapped in a one-element array to reach the properties overload;
		/// no tags are passed.
		/// </summary>
		public static void Info(this ILogger logger, KeyValuePair<string, string> customProperty, string messageTemplate, params object[] propertyValues)
		{
			logger.Log(LogType.Info, new[] { customProperty }, messageTemplate, propertyValues);
		}

		public static void Error(this ILogger logger, string messageTemplate, params object[] propertyValues)
		{
			logger.Log(LogType.Error, messageTemplate, propertyValues);
		}

		/// <summary>
		/// Both properties go into a two-element array in the order given.
		/// </summary>
		public static void Error(this ILogger logger, KeyValuePair<string, string> firstProperty, KeyValuePair<string, string> secondProperty, string messageTemplate, params object[] propertyValues)
		{
			logger.Log(LogType.Error, new[] { firstProperty, secondProperty }, messageTemplate, propertyValues);
		}
	}
}
