/*
 * Adds the activity kind as a "span.kind" property to a performance log's custom properties, then
 * forwards to the logger's overload that takes no ActivityKind. IsReservedPropertyKey lets callers
 * recognise that key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.Common.Logging;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Utilities.Analytics
{
    public static class PerformanceLoggerExtensions
    {
        private const string ActivityKindMetatag = "span.kind";

        public static bool IsReservedPropertyKey(string key)
        {
            // The comparison is ordinal, so only the exact lowercase "span.kind" is reserved.
            return string.Equals(key, ActivityKindMetatag, StringComparison.Ordinal);
        }

        public static IPerformanceLog CreatePerformanceLog(
            this ILogger logger,
            LogType logType,
            IEnumerable<string> tags,
            ActivityKind activityKind, 
            IEnumerable<KeyValuePair<string, string>> customProperties,
            string messageTemplate,
            params object[] propertyValues)
        {
            KeyValuePair<string, string> activityKindProperty = new KeyValuePair<string, string>(ActivityKindMetatag, activityKind.ToString());

            // Null customProperties yields only the kind pair; otherwise the kind pair is appended
            // last. For ActivityKind.Client the pair is ("span.kind", "Client").
            IEnumerable<KeyValuePair<string, string>> allIncludedProperties =
                customProperties == null ? new[] { activityKindProperty }
                    : customProperties.Append(activityKindProperty);

            return logger.CreatePerformanceLog(
                logType,
                tags,
                allIncludedProperties,
                messageTemplate,
                propertyValues);
        }
    }
}
