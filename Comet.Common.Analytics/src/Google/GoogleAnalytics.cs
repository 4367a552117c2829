/*
 * Sends analytics events to Google Analytics through its batch HTTP endpoint. The single-event and
 * field-based TrackEvent overloads wrap their input into a sequence and funnel into
 * TrackEventWithTask, which stops when data collection is not allowed, splits the events into
 * chunks of 20 and posts every chunk concurrently through SendEventAsync. Each event becomes one
 * line of URL-encoded Measurement Protocol parameters built by BuildQueryString from the
 * configuration's tracking and user IDs and the assembly version read once in the constructor.
 * Failed posts are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Autodesk.Common.Logging;
using Autodesk.Extensions;
using Autodesk.Extensions.Collections;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities;
using Comet.Common.Utilities.Collections;

namespace Comet.Common.Analytics.Google
{
    internal class GoogleAnalytics : IAnalytics
    {
        private readonly IGoogleAnalyticsConfiguration _configuration;
        private readonly IDataCollectionOptIn _dataCollectionOptions;
        private readonly ILogger _logger;

        public GoogleAnalytics(
            IGoogleAnalyticsConfiguration configuration,
            IDataCollectionOptIn dataCollectionOptions,
            ILogger logger)
        {
            Check.IsNotNull(configuration, "configuration");
            Check.IsNotNull(dataCollectionOptions, "dataCollectionOptions");
            _configuration = configuration;
            _dataCollectionOptions = dataCollectionOptions;
            // The logger may be null; a context logger is created from it with
            // Tags.GoogleAnalytics, and every later log call uses ?. so a null logger silences
            // logging.
            _logger = logger?.CreateContextLogger(Tags.GoogleAnalytics);
            ApplicationVersion = typeof(GoogleAnalytics).Assembly.GetName().Version.ToString();
        }

        public void TrackEvent(
            string category,
            string action,
            string label,
            long value,
            bool nonInteractiveEvent = false)
        {
            TrackEvent(new AnalyticsEvent(category, action, label, value)
            {
                NonInteractiveEvent = nonInteractiveEvent
            });
        }

        public void TrackEvent(AnalyticsEvent analyticsEvent)
        {
            TrackEvent(new[] {analyticsEvent});
        }

        /// <param name="analyticsEvents">Google analytics events</param>
        public async void TrackEvent(IEnumerable<AnalyticsEvent> analyticsEvents)
        {
            // The caller gets control back at the first await and cannot observe completion;
            // TrackEventWithTask returns an awaitable task for the same work.
            await TrackEventWithTask(analyticsEvents).ConfigureAwait(false);
        }


        public async Task TrackEventWithTask(IEnumerable<AnalyticsEvent> analyticsEvents)
        {
            Check.IsNotNull(analyticsEvents, "analyticsEvents");

            // When CanCollectData is false, returns without building, logging or sending anything.
            if (!_dataCollectionOptions.CanCollectData())
            {
                return;
            }

            // Each chunk of at most 20 events becomes one request, all in flight at once; e.g. 45
            // events give chunks of 20, 20 and 5 and three concurrent posts.
            await Task
                .WhenAll(Chunk(analyticsEvents, 20).Select(SendEventAsync))
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Builds one hit: fixed version, tracking, client, hit-type and event fields with the IP
        /// anonymized, an optional non-interaction flag, then custom dimensions and metrics
        /// numbered by the key cast to int, e.g. a key with value 3 gives cd3 or cm3. Values are
        /// URL-encoded; parameter names are not.
        /// </summary>
        private string BuildQueryString(AnalyticsEvent e)
        {
            var parameters = new List<KeyValuePair<string, string>>
            {
                KeyValuePairUtils.CreateStringPair("v", "1"),
                KeyValuePairUtils.CreateStringPair("tid", _configuration.TrackingId),
                KeyValuePairUtils.CreateStringPair("cid", _configuration.GetUniqueUserId()),
                KeyValuePairUtils.CreateStringPair("t", "event"),
                KeyValuePairUtils.CreateStringPair("ec", e.Category),
                KeyValuePairUtils.CreateStringPair("ea", e.Action),
                KeyValuePairUtils.CreateStringPair("el", Truncate(e.Label, 500)),
                KeyValuePairUtils.CreateStringPair("ev", $"{e.Value}"),
                KeyValuePairUtils.CreateStringPair("an", "Desktop Connector"),
                KeyValuePairUtils.CreateStringPair("av", ApplicationVersion ?? ""),
                KeyValuePairUtils.CreateStringPair("aip", "1"), // Indicate IP address of users should be anonymized
            };

            if (e.NonInteractiveEvent)
            {
                parameters.Add(KeyValuePairUtils.CreateStringPair("n1", "1"));
            }

            // Null or empty dimension values are left out and the rest are cut to 150 characters,
            // as the label is cut to 500; every metric is included.
            parameters.AddRange(
                e.CustomDimensions.Where(customDimension => !string.IsNullOrEmpty(customDimension.Value))
                    .Select(customDimension =>
                        KeyValuePairUtils.CreateStringPair(
                            string.Format("cd{0}", (int) customDimension.Key),
                            Truncate(customDimension.Value, 150))));

            parameters.AddRange(
                e.CustomMetrics.Select(customMetric =>
                    KeyValuePairUtils.CreateStringPair(string.Format("cm{0}", (int) customMetric.Key),
                        string.Format("{0}", customMetric.Value))));

            return string.Join("&", parameters.Select(c => c.Key + "=" + HttpUtility.UrlEncode(c.Value)));
        }

        /// <summary>
        /// The request body holds one hit per line; the log names the event Category/Action when
        /// every hit in the chunk shares it, otherwise Multiple.
        /// </summary>
        private async Task SendEventAsync(IEnumerable<AnalyticsEvent> analyticsEvents)
        {
            StringBuilder sb = new StringBuilder();
            analyticsEvents.ForEach(e => sb.AppendLine(BuildQueryString(e)));

            var events = analyticsEvents.Select(e => e.Category + "/" + e.Action).Distinct().ToArray();
            var eventType = events.Length == 1 ? events[0] : "Multiple";
            var requestBody = sb.ToString();
            _logger?.Info(KeyValuePairUtils.CreateStringPair("Request", requestBody), "Sending {EventName} event to Google Analytics", eventType);
            
            using (var client = new HttpClient())
            {
                try
                {
                    var response = await client
                        .PostAsync("https://www.google-analytics.com/batch",
                            new StringContent(requestBody))
                        .ConfigureAwait(false);
                    // A non-success status is logged as an error along with the request body;
                    // nothing is retried.
                    if (!response.IsSuccessStatusCode)
                    {
                        _logger?.Error(
                            KeyValuePairUtils.CreateStringPair("ErrorCode", response.StatusCode.ToString()),
                            KeyValuePairUtils.CreateStringPair("Request", requestBody),
                            "Unable to send Google Analytics");
                    }
                }
                catch (Exception excptn)
                {
                    // Exceptions from the post are logged at Info and not rethrown, so the
                    // Task.WhenAll in TrackEventWithTask does not fault because of them.
                    _logger?.Log(LogType.Info, null, new[] { KeyValuePairUtils.CreateStringPair("Request", requestBody) }, excptn, "Unable to send Google Analytics");
                }
            }
        }

        private string ApplicationVersion { get; }

        private static string Truncate(string stringToTruncate, int maxLength)
        {
            // Keeps the first maxLength characters; a shorter string comes back with the same
            // content.
            return new string(stringToTruncate.Take(maxLength).ToArray());
        }

        /// <summary>
        /// Lazily yields consecutive slices by applying Take and Skip to the remaining sequence;
        /// the last slice may be shorter, and an empty source yields no slices.
        /// </summary>
        private static IEnumerable<IEnumerable<T>> Chunk<T>(IEnumerable<T> source, int chunkSize)
        {
            while (source.Any())
            {
                yield return source.Take(chunkSize);
                source = source.Skip(chunkSize);
            }
        }
    }
}
