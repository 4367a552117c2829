/*
 * Builds analytics events for command clicks, file uploads or downloads, and file open or save
 * jobs, fills in their custom dimensions and metrics, and passes them to IAnalytics.TrackEvent.
 * The upload/download and open/save senders share the same steps: a duration in whole seconds, a
 * lowercased extension, the file name passed through ToSha256, the creation time, and the size on
 * disk. When the DTO carries an exception, the event goes through
 * AttachExceptionDataToAnalyticEventAndSend. That method adds exception details and sends the
 * event together with a companion "Exceptions" event. The success sender builds its metrics event
 * first and then calls the open/save sender with the same DTO.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Exceptions;
using NullableReferenceTypesSupport;

namespace Comet.Common.Utilities.ExtensionMethods
{
    public static class AnalyticsExtensions
    {
        /// <summary>
        /// Records a command being clicked with the specified analytics.
        /// </summary>
        /// <param name="analytics">The analytics for recording the command.</param>
        /// <param name="commandId">The command identifier.</param>
        /// <param name="source">The source of the command.</param>
        /// <param name="customDimensions">List of custom dimensions for the analytic.</param>
        /// <param name="jobCommandId">The command identifier for the current job.</param>
        public static void RecordCommand(this IAnalytics analytics, string commandId, string source,
            IDictionary<AnalyticsCustomDimensions, string> customDimensions = null, string jobCommandId = "")
        {
            // jobCommandId defaults to an empty string rather than null, so this check only fails
            // when a caller passes null explicitly.
            Autodesk.Extensions.Check.IsNotNull(commandId, nameof(commandId));
            Autodesk.Extensions.Check.IsNotNull(source, nameof(source));
            Autodesk.Extensions.Check.IsNotNull(jobCommandId, nameof(jobCommandId));

            var analyticsEvent = new AnalyticsEvent("Commands",
                "CommandClicked", commandId);

            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.Source] = source;
            // HiddenCommandIds is always written, and it is empty when no job command id is given.
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.HiddenCommandIds] = jobCommandId;

            // Caller entries are written after Source and HiddenCommandIds, so a caller entry with
            // either key replaces the value set above.
            if (customDimensions != null)
            {
                foreach (var customDimension in customDimensions)
                {
                    analyticsEvent.CustomDimensions[customDimension.Key] = customDimension.Value;
                }
            }

            analytics.TrackEvent(analyticsEvent);
        }

        /// <summary>
        /// Get the analytics file extension from the file info
        /// </summary>
        /// <param name="fileInfo">Information about the file to return extensions</param>
        /// <returns>File extension appropriate for analytics consumption</returns>
        public static string GetAnalyticsFileExtension(this FileInfo fileInfo)
        {
            // The extension keeps its leading dot and is lowercased with the invariant culture, so
            // "Plan.DWG" gives ".dwg" on any machine locale.
            var extension = fileInfo.Extension.ToLower(CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(extension))
            {
                // A name such as "README" has no extension and is reported as this fixed marker
                // instead of an empty string.
                extension = ".<NoExtension>";
            }

            return extension;
        }

        /// <summary>
        /// Sends upload or download analytic.
        /// </summary>
        /// <param name="analytics">The analytics instance.</param>
        /// <param name="uploadDownloadAnalyticsDto">The upload or download analytics DTO.</param>
        public static void SendUploadOrDownloadAnalytic(this IAnalytics analytics,
            UploadDownloadAnalyticsDto uploadDownloadAnalyticsDto)
        {
            // A null or empty FileName makes the FileInfo constructor throw before any event is
            // built.
            var fileInfo = new FileInfo(uploadDownloadAnalyticsDto.AnalyticsDto.FileName);
            // The cast truncates the duration, so 2.9 seconds becomes 2 and anything under a
            // second becomes 0. A missing duration also gives 0.
            var duration = uploadDownloadAnalyticsDto.AnalyticsDto.Duration.HasValue
                ? (long)uploadDownloadAnalyticsDto.AnalyticsDto.Duration.Value.TotalSeconds
                : 0;
            string extension = fileInfo.GetAnalyticsFileExtension();
            string shortMessage =
                uploadDownloadAnalyticsDto.AnalyticsDto.Exception?.GetAnalyticsShortMessage();
            // The same GUID goes into the label and into the EventId dimension, so the two can be
            // matched for events without an exception.
            string guid = Guid.NewGuid().ToString();
            // The label is the exception's short message when one exists and is non-empty.
            // Otherwise it is the extension and the GUID joined by a colon, e.g. ".dwg:" followed
            // by the GUID.
            var analyticsEvent = new AnalyticsEvent(
                "File Transfer",
                uploadDownloadAnalyticsDto.AnalyticsDto.ActionNameOrSuffix,
                string.IsNullOrEmpty(shortMessage) ? extension + ":" + guid : shortMessage,
                duration);

            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.Connector] =
                uploadDownloadAnalyticsDto.AnalyticsDto.ConnectorName;
            // A null host application is reported as "Unknown" here. The open/save path passes it
            // through unchanged.
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.DesktopProduct] =
                uploadDownloadAnalyticsDto.AnalyticsDto.HostApplication ?? "Unknown";
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.FileType] = extension;
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.EventId] = guid;

            // Only the file name, not its folder, is passed to ToSha256.
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.FileNameHashed] =
                fileInfo.Name.ToSha256();
            // The "o" round-trip format keeps the date, time and offset in a culture-independent
            // form. For a file that does not exist, FileInfo returns its placeholder time instead
            // of throwing.
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.FileCreationDate] =
                fileInfo.CreationTime.ToString("o", CultureInfo.InvariantCulture);

            if (!string.IsNullOrEmpty(uploadDownloadAnalyticsDto.AnalyticsDto.FeatureFlagString))
            {
                analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.FeatureFlags] =
                    uploadDownloadAnalyticsDto.AnalyticsDto.FeatureFlagString;
            }

            analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.FilesForDownloadUploadCount] =
                uploadDownloadAnalyticsDto.ChildrenForUpload;
            long fileSize = fileInfo.Exists ? fileInfo.Length : 0;
            // An explicit FileSize in the DTO wins. Otherwise the on-disk length is used, or 0 if
            // the file is missing. For example, a null FileSize and a 2048-byte file give 2048.
            long fileSizeToDisplay = uploadDownloadAnalyticsDto.FileSize.HasValue
                ? uploadDownloadAnalyticsDto.FileSize.Value
                : fileSize;
            analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.Value] = fileSizeToDisplay;

            // The Duration metric is added whenever a duration was supplied, even one truncated to
            // 0. It is left out only when no duration exists.
            if (uploadDownloadAnalyticsDto.AnalyticsDto.Duration.HasValue)
            {
                analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.Duration] = duration;
            }

            // With an exception, the event is sent along with a separate "Exceptions" event.
            // Without one, only this event is sent.
            if (uploadDownloadAnalyticsDto.AnalyticsDto.Exception != null)
            {
                analytics.AttachExceptionDataToAnalyticEventAndSend(analyticsEvent,
                    uploadDownloadAnalyticsDto.AnalyticsDto.Exception);
            }
            else
            {
                analytics?.TrackEvent(analyticsEvent);
            }
        }

        /// <summary>
        /// Sends open or save analytic.
        /// </summary>
        /// <param name="analytics">The analytics instance.</param>
        /// <param name="openOrSaveAnalyticsDto">The open or save analytics DTO.</param>
        public static void SendOpenOrSaveAnalytic(this IAnalytics analytics,
            OpenOrSaveAnalyticsDto openOrSaveAnalyticsDto)
        {
            var fileInfo = new FileInfo(openOrSaveAnalyticsDto.AnalyticsDto.FileName);
            // Any count other than exactly one, including zero, reports ".<Multiple>" instead of a
            // real extension.
            string extensionOrMultiple =
                openOrSaveAnalyticsDto.NumberOfFiles == 1 ? fileInfo.GetAnalyticsFileExtension() : ".<Multiple>";
            // The suffix is appended directly, so IsSave with suffix "X" gives "FileSaveJobX".
            string type = openOrSaveAnalyticsDto.IsSave
                ? "FileSaveJob" +
                  openOrSaveAnalyticsDto.AnalyticsDto.ActionNameOrSuffix
                : "FileOpenJob" +
                  openOrSaveAnalyticsDto.AnalyticsDto.ActionNameOrSuffix;
            var duration = openOrSaveAnalyticsDto.AnalyticsDto.Duration.HasValue
                ? (long)openOrSaveAnalyticsDto.AnalyticsDto.Duration.Value.TotalSeconds
                : 0;
            string shortMessage =
                openOrSaveAnalyticsDto.AnalyticsDto.Exception?.GetAnalyticsShortMessage();
#pragma warning disable CS0618 // Type or member is obsolete
            // A new event is built only when the DTO has none yet. Its label is the short message,
            // or the DTO's Guid when there is no message.
            if (openOrSaveAnalyticsDto.GaEvent == null)
            {
                var analyticsEvent = new AnalyticsEvent(
                    "File Transfer",
                    type,
                    string.IsNullOrEmpty(shortMessage) ? openOrSaveAnalyticsDto.Guid : shortMessage,
                    duration);
                openOrSaveAnalyticsDto.UpdateAnalyticsEvent(analyticsEvent);
            }

            // GaEvent is read again here, so nothing is filled or sent unless it is non-null after
            // UpdateAnalyticsEvent.
            if (openOrSaveAnalyticsDto.GaEvent != null)
            {
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.Connector] =
                    openOrSaveAnalyticsDto.AnalyticsDto.ConnectorName;
                // No fallback is applied here, so a null host application is stored as null.
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.DesktopProduct] =
                    openOrSaveAnalyticsDto.AnalyticsDto.HostApplication;
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.FileType] =
                    extensionOrMultiple;
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.EventId] =
                    openOrSaveAnalyticsDto.Guid;
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.FileNameHashed] =
                    fileInfo.Name.ToSha256();
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.FileCreationDate] =
                    fileInfo.CreationTime.ToString("o", CultureInfo.InvariantCulture);

                // The size comes only from disk, with 0 for a missing file. It replaces any Value
                // metric already on the event, including one set by the success sender.
                long fileSize = fileInfo.Exists ? fileInfo.Length : 0;
                openOrSaveAnalyticsDto.GaEvent.CustomMetrics[AnalyticsCustomMetrics.Value] =
                    fileSize;

                if (!string.IsNullOrEmpty(openOrSaveAnalyticsDto.AnalyticsDto.FeatureFlagString))
                {
                    openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.FeatureFlags] =
                        openOrSaveAnalyticsDto.AnalyticsDto.FeatureFlagString;
                }

                // Unlike the upload/download path, a zero duration is left out, whether it was
                // missing or under one second.
                if (duration != 0)
                {
                    openOrSaveAnalyticsDto.GaEvent.CustomMetrics[AnalyticsCustomMetrics.Duration] = duration;
                }

                if (openOrSaveAnalyticsDto.AnalyticsDto.Exception != null)
                {
                    analytics.AttachExceptionDataToAnalyticEventAndSend(openOrSaveAnalyticsDto.GaEvent,
                        openOrSaveAnalyticsDto.AnalyticsDto.Exception);
                }
                else
                {
                    analytics?.TrackEvent(openOrSaveAnalyticsDto.GaEvent);
                }
            }
            #pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// Sends open or save success analytic.
        /// </summary>
        /// <param name="analytics">The analytics instance.</param>
        /// <param name="openOrSaveSuccessAnalyticsDto">The open or save success analytics DTO.</param>
        public static void SendOpenOrSaveSuccessAnalytic(this IAnalytics analytics,
            OpenOrSaveSuccessAnalyticsDto openOrSaveSuccessAnalyticsDto)
        {
            // The action name is composed the same way as in SendOpenOrSaveAnalytic.
            string type = openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.IsSave
                ? "FileSaveJob" +
                  openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.AnalyticsDto.ActionNameOrSuffix
                : "FileOpenJob" +
                  openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.AnalyticsDto.ActionNameOrSuffix;
            var duration = openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.AnalyticsDto.Duration.HasValue
                ? (long)
                    openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.AnalyticsDto.Duration.Value
                        .TotalSeconds
                : 0;
            // The label is always the DTO's Guid, because this event never carries an exception
            // message.
            var analyticsEvent = new AnalyticsEvent(
                "File Transfer",
                type,
                openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.Guid,
                duration);

            // Each count from the success DTO goes into its own custom metric. NumberOfFiles from
            // the inner DTO is used as the passed-files count.
            analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.AmountOfPassedFilesNumber] =
                openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.NumberOfFiles;
            analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.TotalAmountOfFilesNumber] =
                openOrSaveSuccessAnalyticsDto.TotalNumberOfFiles;
            analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.AmountOfFilesToTransferNumber] =
                openOrSaveSuccessAnalyticsDto.NumberOfTransferredFiles;
            analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.AmountOfFilesSkippedNumber] =
                openOrSaveSuccessAnalyticsDto.NumberOfSkippedFiles;
            analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.AmountOfFailuresNumber] =
                openOrSaveSuccessAnalyticsDto.NumberOfFailures;
            analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.NumberOfLevelsToTraverseDown] =
                openOrSaveSuccessAnalyticsDto.NumberOfLevels;
            analyticsEvent.CustomMetrics[AnalyticsCustomMetrics.Value] =
                openOrSaveSuccessAnalyticsDto.TotalTransferSize;

            // The event above becomes the DTO's GaEvent, so the send below fills it and sends it
            // with the success metrics.
            openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.UpdateAnalyticsEvent(analyticsEvent);
            SendOpenOrSaveAnalytic(analytics, openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto);
        }

        /// <summary>
        /// Attaches exception data to analytics.
        /// </summary>
        /// <param name="analyticsEvent">The analytics event.</param>
        /// <param name="exception">The exception.</param>
        public static void AttachExceptionDataToAnalytics(this AnalyticsEvent analyticsEvent, Exception exception)
        {
            // ToString yields the exception type, message, inner exceptions and stack trace, and
            // this text is stored under ExceptionMessage. A null exception throws here.
            var stackTrace = exception.ToString();
            var longExceptionMessage = exception.GetAnalyticsLongMessage();
            var errorSource = "UndefinedSource";
            var errorCode = "Unknown";

            // The default values remain when the exception is not an IExpectedException or when
            // its properties are null.
            if (exception is IExpectedException expectedException)
            {
                errorSource = expectedException.ErrorSource ?? "UndefinedSource";
                errorCode = expectedException.ErrorCode ?? "Unknown";
            }

            // With no details available, this gives "UndefinedSource.Unknown".
            var errorSourceAndCode = errorSource + "." + errorCode;

            string service = null;
            var internalErrorCode = "Unknown";
            Uri endpoint = null;

            // This check is independent of the one above, so one exception can supply both the
            // source and code and the HTTP details.
            if (exception is IExpectedHttpException httpException)
            {
                service = httpException.Service;
                internalErrorCode = httpException.InternalErrorCode ?? "Unknown";
                endpoint = httpException.Endpoint;
            }

            // The resource type keeps the scheme, authority (including any non-default port) and
            // path of the endpoint, and drops the query string and fragment. It is null when there
            // is no endpoint.
            var resourceType = endpoint != null
                ? string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}{1}{2}{3}",
                    endpoint.Scheme,
                    Uri.SchemeDelimiter,
                    endpoint.Authority,
                    endpoint.AbsolutePath)
                : null;

            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionMessage] = stackTrace;
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionReason] = longExceptionMessage;
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ErrorSourceAndErrorCode] = errorSourceAndCode;
            // The service and resource type may be written as null values when the exception
            // carries no HTTP details.
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionService] = service;
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionResourceType] = resourceType;
            analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionInternalErrorCode] =
                internalErrorCode;
        }

        /// <summary>
        /// Attaches exception data to analytic event and send.
        /// </summary>
        /// <param name="analytics">The analytics instance.</param>
        /// <param name="analyticsEvent">The analytics event.</param>
        /// <param name="exception">The exception.</param>
        public static void AttachExceptionDataToAnalyticEventAndSend(this IAnalytics analytics,
            AnalyticsEvent analyticsEvent, Exception exception)
        {
            // This call must run first, because the five dimension reads below rely on the keys it
            // writes.
            analyticsEvent.AttachExceptionDataToAnalytics(exception);

            string exceptionText = exception.ToString();

            // The companion event reuses the original action so the two events can be paired. Its
            // label is the full exception text.
            var analyticsEventForException = new AnalyticsEvent(
                "Exceptions",
                analyticsEvent.Action,
                exceptionText);

            // Only these five dimensions are copied. The stack-trace dimension is not copied
            // because the full text is already the label.
            analyticsEventForException.CustomDimensions[AnalyticsCustomDimensions.ErrorSourceAndErrorCode] =
                analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ErrorSourceAndErrorCode];
            analyticsEventForException.CustomDimensions[AnalyticsCustomDimensions.ExceptionReason] =
                analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionReason];
            analyticsEventForException.CustomDimensions[AnalyticsCustomDimensions.ExceptionService] =
                analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionService];
            analyticsEventForException.CustomDimensions[AnalyticsCustomDimensions.ExceptionResourceType] =
                analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionResourceType];
            analyticsEventForException.CustomDimensions[AnalyticsCustomDimensions.ExceptionInternalErrorCode] =
                analyticsEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionInternalErrorCode];

            // Both events go out in one TrackEvent call. If analytics is null, nothing is sent,
            // but the original event has already been changed.
            analytics?.TrackEvent(new[] { analyticsEvent, analyticsEventForException });
        }
    }
}
