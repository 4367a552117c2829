/*
 * Turns reset milestones into analytics events sent through the injected IAnalytics. Every event
 * has the category "ResetUtility" and an action that names the milestone. Plain events carry an
 * empty label. Failure events put the failing step's name in the label and, when an exception is
 * given, store its full text in a custom dimension through the extension method at the end.
 */
using System;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.Interfaces;
using Autodesk.Extensions;
using ResetDesktopConnector.Reset;

namespace ResetDesktopConnector.Analytics
{
    internal sealed class UtilityAnalytics : IUtilityAnalytics
    {
        private readonly IAnalytics _googleAnalytics;

        public UtilityAnalytics(IAnalytics googleAnalytics)
        {
            Check.IsNotNull(googleAnalytics, nameof(googleAnalytics));

            _googleAnalytics = googleAnalytics;
        }

        public void RecordProgramStart()
        {
            RecordEvent("ResetUtilityStarted");
        }

        public void RecordResetInitialized()
        {
            RecordEvent("ResetInitialized");
        }

        public void RecordResetSuccess()
        {
            RecordEvent("ResetSuccess");
        }

        public void RecordResetExpectedFailure(Exception ex, ResetStep errorStep)
        {
            RecordFailureEvent("ResetExpectedFailure", ex, errorStep);
        }

        public void RecordResetUnexpectedFailure(Exception ex, ResetStep errorStep)
        {
            RecordFailureEvent("ResetUnexpectedFailure", ex, errorStep);
        }

        private void RecordEvent(string action)
        {
            var gaEvent = new AnalyticsEvent("ResetUtility", action, string.Empty);
            _googleAnalytics.TrackEvent(gaEvent);
        }

        private void RecordFailureEvent(string action, Exception ex, ResetStep errorStep)
        {
            var eventLabel = GetEventLabel(errorStep);
            var gaEvent = new AnalyticsEvent("ResetUtility", action, eventLabel);
            // A null exception adds no dimension, so the event still goes out with only its
            // category, action and label.
            gaEvent.AddResetUtilityProperties(ex);
            _googleAnalytics.TrackEvent(gaEvent);
        }

        /// <summary>
        /// Maps a step to its enum name, so ResetStep.Database gives "Database". A null step, or a
        /// step not listed here such as Config, gives an empty label.
        /// </summary>
        private string GetEventLabel(ResetStep? errorStep)
        {
            if (errorStep.HasValue)
            {
                switch (errorStep.Value)
                {
                    case ResetStep.RestartExplorer:
                        return nameof(ResetStep.RestartExplorer);
                    case ResetStep.ShellExtensions:
                        return nameof(ResetStep.ShellExtensions);
                    case ResetStep.SyncRoots:
                        return nameof(ResetStep.SyncRoots);
                    case ResetStep.Database:
                        return nameof(ResetStep.Database);
                    case ResetStep.Workspace:
                        return nameof(ResetStep.Workspace);
                    case ResetStep.ProductProcessCheck:
                        return nameof(ResetStep.ProductProcessCheck);
                }
            }
             
            return string.Empty;
        }
    }

    internal static class UtilityAnalyticsExtensionMethods
    {
        public static void AddResetUtilityProperties(this AnalyticsEvent gaEvent, Exception exception)
        {
            if (exception != null)
            {
                // Stores the exception's whole ToString text, which includes its type, message and
                // stack trace, as the dimension value.
                gaEvent.CustomDimensions[(AnalyticsCustomDimensions)4] = exception.ToString();
            }
        }
    }
}
