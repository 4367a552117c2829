/*
 * Translates analytics events into ADP waypoints. MapAnalyticsEventToAdpWaypoint hands the event
 * to CoreFacetInvokeWaypoint, which chooses facets by the event's category and passes a callback
 * to InvokeWaypoint. InvokeWaypoint creates the waypoint, runs the callback to fill it, times that
 * setup, and reports the waypoint inside a performance log whose level follows a GenericType. Each
 * waypoint carries the event's fields, custom dimensions and metrics as string state, while
 * content and operation facets are added only for certain categories. Nothing is reported while
 * ADP says it is not initialized.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Autodesk.Common.Exceptions;
using Autodesk.Common.Logging;
using Autodesk.Extensions;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Analytics;
using Comet.Common.Utilities.General;
using Comet.Common.Utilities.Interfaces;

namespace Comet.Common.Analytics.ADP
{
    public class GAToAdpMapper : IGAToAdpMapper
    {
        private readonly IAdpAnalytics _adpAnalytics;
        private readonly ILogger _logger;
        /// <summary>
        /// Public fields of ContentFacetConstants keyed by field name, built once in the
        /// constructor; AddComponentAnalyticsEventProps looks at it only when asked to exclude
        /// content props, skipping dimension or metric keys whose text equals one of these names.
        /// </summary>
        private readonly IDictionary<string, FieldInfo> _contentPropertyInfo;

        internal IAdpAnalytics AdpAnalytics => _adpAnalytics.GetNonNullOrThrow(nameof(_adpAnalytics), nameof(AdpAnalytics));

        public GAToAdpMapper(IAdpAnalytics adpAnalytics, ILogger logger)
        {
            Check.IsNotNull(adpAnalytics, "adpAnalytics");
            Check.IsNotNull(logger, "logger");
            _adpAnalytics = adpAnalytics;
            _logger = logger;
            _contentPropertyInfo = typeof(ContentFacetConstants).GetFields().ToDictionary(x => x.Name, x => x);
        }

        public void MapAnalyticsEventToAdpWaypoint(AnalyticsEvent analyticsEvent)
        {
            CoreFacetInvokeWaypoint(analyticsEvent);
        }

        /// <summary>
        /// Creates and invokes an Adp Analytics waypoint
        /// </summary>
        /// <param name="waypointName">the waypoint name</param>
        /// <param name="addToWaypointAction">The action that adds relevant data to the waypoint</param>
        private void InvokeWaypoint(string waypointName, Func<IAdpAnalyticsWaypoint, string> addToWaypointAction)
        {
            InvokeWaypoint(waypointName, default(GenericType), addToWaypointAction);
        }

        /// <summary>
        /// Creates and invokes an Adp Analytics waypoint
        /// </summary>
        /// <param name="waypointName">the waypoint name</param>
        /// <param name="type">The log level used for the performance log for this action</param>
        /// <param name="addToWaypointAction">The action that adds relevant data to the waypoint</param>
        private void InvokeWaypoint(string waypointName, GenericType type, Func<IAdpAnalyticsWaypoint, string> addToWaypointAction)
        {
            // Returns before the waypoint is created or the callback runs, so when ADP is not
            // initialized the callback's work and the log entry are both skipped.
            if (!_adpAnalytics.IsAdpInitialized())
            {
                return;
            }

            IAdpAnalyticsWaypoint waypoint;
            String performanceLogMessage;

            // The stopwatch covers only waypoint creation and the callback that fills it; its
            // elapsed time is logged under GetWaypointData, separate from the time spent reporting
            // the waypoint.
            var waypointSetupWatch = new Stopwatch();
            using (new StopwatchStartAndStop(waypointSetupWatch))
            {
                waypoint = AdpAnalytics.CreateAnalyicsWaypoint(waypointName);
                performanceLogMessage = addToWaypointAction(waypoint);
            }

            IDictionary<string, object> waypointProps = waypoint.GetPropsForLogging();
            // IDictionary.Add throws if the waypoint's logging props already hold a
            // GetWaypointData key.
            waypointProps.Add("GetWaypointData", waypointSetupWatch.Elapsed);
            // The callback's return value becomes the log message; a null or whitespace return
            // falls back to the waypoint name, e.g. Waypoint=AnalyticsEvent.
            var logMsg = string.IsNullOrWhiteSpace(performanceLogMessage) ? $"Waypoint={waypointName}" : performanceLogMessage;

            // SET DEFAULT WAYPOINT PERFORMANCE LOG LEVEL
            var performanceLogType = LogType.Trace;
            // Warning or Error log at Error, Information logs at Warn, and any other value stays
            // at Trace.
            if(type == GenericType.Warning || type == GenericType.Error)
            {
                performanceLogType = LogType.Error;
            }
            else if(type == GenericType.Information)
            {
                performanceLogType = LogType.Warn;
            }

            var logProps = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("WaypointName", waypointName)
            };
            // Props with null values are dropped so ToString below is never called on null; the
            // rest follow the WaypointName entry as strings.
            var waypointProperties = waypointProps.Where(p => p.Value != null);
            if (waypointProperties.Any())
            {
                logProps.AddRange(
                    waypointProperties
                    .Select(p => new KeyValuePair<string, string>(p.Key, p.Value.ToString()))
                );
            }

            // The waypoint is reported inside the performance-log scope, which is disposed right
            // after; with a null logger the using statement receives null and only WaypointReached
            // runs.
            using (_logger?.CreatePerformanceLog(performanceLogType, null, logProps, logMsg))
            {
                AdpAnalytics.WaypointReached(waypoint);
            }
        }

        /// <summary>
        /// Each content prop is added only when its dimension or metric key is present, so an event
        /// with none of them yields an empty list. ContentType removes every dot from the
        /// extension, e.g. ".txt" becomes "txt", and a null extension stays null through the ?.
        /// call.
        /// </summary>
        private static List<KeyValuePair<string, object>> AddContentFacetProps(AnalyticsEvent analyticsEvent)
        {
            var contentProps = new List<KeyValuePair<string, object>>();
            if (analyticsEvent.CustomDimensions.ContainsKey(AnalyticsCustomDimensions.FileGuid))
            {
                contentProps.Add(new KeyValuePair<string, object>("ContentId", analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.FileGuid]));
            }

            if (analyticsEvent.CustomDimensions.ContainsKey(AnalyticsCustomDimensions.FileNameHash))
            {
                contentProps.Add(new KeyValuePair<string, object>("ContentName", analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.FileNameHash]));
            }
            if (analyticsEvent.CustomDimensions.ContainsKey(AnalyticsCustomDimensions.FileExtension))
            {
                contentProps.Add(new KeyValuePair<string, object>("ContentType", analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.FileExtension]?.Replace(".", "")));
            }

            if (analyticsEvent.CustomMetrics.ContainsKey(AnalyticsCustomMetrics.FileSize))
            {
                contentProps.Add(new KeyValuePair<string, object>("ContentSize", analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.FileSize]));
            }
            if (analyticsEvent.CustomDimensions.ContainsKey(AnalyticsCustomDimensions.CreatedOn))
            {
                contentProps.Add(new KeyValuePair<string, object>("ContentCreateTime", analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.CreatedOn]));
            }

            return contentProps;
        }

        /// <summary>
        /// Each call creates a new GUID for OperationId, so every waypoint gets a distinct
        /// operation; the event's Action and Label become the operation type and stage, and the
        /// status is always AdpOperationStatus.NO_STATUS.
        /// </summary>
        private static List<KeyValuePair<string, object>> AddOperationFacetProps(AnalyticsEvent analyticsEvent)
        {
            return new List<KeyValuePair<string, object>>
                {
                    new KeyValuePair<string, object>("OperationId", Guid.NewGuid().ToString()),
                    new KeyValuePair<string, object>("OperationType", analyticsEvent.Action),
                    new KeyValuePair<string, object>("OperationStage", analyticsEvent.Label),
                    new KeyValuePair<string, object>("OperationStatus", AdpOperationStatus.NO_STATUS),
                };
        }

        private void CoreFacetInvokeWaypoint(AnalyticsEvent analyticsEvent)
        {
            InvokeWaypoint(
                "AnalyticsEvent",
                waypoint =>
            {
                // Every category gets the AE state; "File Transfer" adds content and operation
                // facets, "Commands" and "Job Processor" add only the operation facet, and any
                // other category, a null one included, gets no facet.
                switch (analyticsEvent.Category)
                {
                    case "File Transfer":
                        AddComponentAnalyticsEventProps(analyticsEvent, waypoint);
                        waypoint.AddContentFacet(AddContentFacetProps(analyticsEvent));
                        waypoint.AddOperationFacet(AddOperationFacetProps(analyticsEvent));
                        break;
                    case "Commands":                    
                    case "Job Processor":
                        AddComponentAnalyticsEventProps(analyticsEvent, waypoint);
                        waypoint.AddOperationFacet(AddOperationFacetProps(analyticsEvent));
                        break;
                        default:
                        AddComponentAnalyticsEventProps(analyticsEvent, waypoint);
                        break;
                }
                // This text is never blank, so InvokeWaypoint always uses it instead of the
                // Waypoint= fallback.
                return $"Analytics Event='{analyticsEvent.Action}' Display Name='{analyticsEvent.Category}'";
            });
        }

        /// <summary>
        /// Collects the event as string pairs under AE.AnalyticsEventInfo: fixed fields first, then
        /// AE.ED.&lt;key&gt; per custom dimension and AE.EM.&lt;key&gt; per custom metric, with
        /// each key taken from its ToString text.
        /// </summary>
        private void AddComponentAnalyticsEventProps(AnalyticsEvent analyticsEvent, IAdpAnalyticsWaypoint waypoint, bool excludeContentProps = false, bool excludeOperationProps = false)
        {
            ///ADDING ANALYTICS PROPS TO WAYPOINT
            var analyticsEventProps = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("AE.Category", analyticsEvent.Category),
                new KeyValuePair<string, string>("AE.Action", analyticsEvent.Action),
                new KeyValuePair<string, string>("AE.Value", Convert.ToString(analyticsEvent.Value, CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("AE.NonInteractiveEvent",  Convert.ToString(analyticsEvent.NonInteractiveEvent, CultureInfo.InvariantCulture))
            };

            // excludeOperationProps drops only AE.Label, the same value AddOperationFacetProps
            // uses as OperationStage; with the defaults the label is kept.
            if (!excludeOperationProps)
            {
                analyticsEventProps.Add(new KeyValuePair<string, string>("AE.Label", analyticsEvent.Label));
            }

            foreach (var customDimension in analyticsEvent.CustomDimensions)
            {
                var key = customDimension.Key.ToString();
                // With excludeContentProps, a dimension whose key text matches a
                // ContentFacetConstants field name is skipped; the same filter applies to metrics
                // below.
                if (excludeContentProps && _contentPropertyInfo != null && _contentPropertyInfo.ContainsKey(key)) continue;
                analyticsEventProps.Add(new KeyValuePair<string, string>($"AE.ED.{key}", customDimension.Value));
            }

            foreach (var customMetric in analyticsEvent.CustomMetrics)
            {
                var key = customMetric.Key.ToString();
                if (excludeContentProps && _contentPropertyInfo != null && _contentPropertyInfo.ContainsKey(key)) continue;

                // Metric values use the invariant culture, so the result does not depend on the
                // machine's locale, e.g. 1.5 stays "1.5" rather than "1,5".
                analyticsEventProps.Add(new KeyValuePair<string, string>($"AE.EM.{key}", Convert.ToString(customMetric.Value, CultureInfo.InvariantCulture)));
            }

            waypoint.AddState("AE.AnalyticsEventInfo", analyticsEventProps);
        }
    }
}
