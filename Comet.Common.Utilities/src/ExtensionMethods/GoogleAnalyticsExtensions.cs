/*
 * Builds analytics events for command clicks, file uploads and downloads, and file open or save
 * jobs, fills their custom dimensions and metrics, and hands them to an IAnalytics tracker. The
 * transfer methods turn a file path into an extension, a hashed file name and a creation time.
 * They read the duration in whole seconds and label the event with either a transfer id or the
 * exception's short message. When an exception is present,
 * AttachExceptionDataToAnalyticEventAndSend adds the exception dimensions and sends the event
 * together with a second "Exceptions" event. SendOpenOrSaveSuccessAnalytic first stores an
 * aggregate event on the DTO and then lets SendOpenOrSaveAnalytic finish and send that same event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Autodesk.Extensions;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Exceptions;

namespace Comet.Common.Utilities.ExtensionMethods
{
    /// <summary>
    /// Extension methods on IAnalytics, AnalyticsEvent and FileInfo, so the calls read as instance
    /// calls on the tracker, event or file.
    /// </summary>
    public static class GoogleAnalyticsExtensions
    {
        public static void RecordCommand(this IAnalytics analytics, string commandId, string source, IDictionary<AnalyticsCustomDimensions, string> customDimensions = null, string jobCommandId = "")
        {
            // All three string arguments are checked before any event is built, so jobCommandId
            // must be passed as an empty string rather than null when there is no enclosing job.
            Check.IsNotNull(commandId, nameof(commandId));
            Check.IsNotNull(source, nameof(source));
            Check.IsNotNull(jobCommandId, nameof(jobCommandId));

            var gaEvent = new AnalyticsEvent("Commands", "CommandClicked", commandId);
            // The clicked command id is the event label, and the place it was clicked from becomes
            // the CommandSource dimension.
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.CommandSource] = source;

            // This is for tracking nested commands.  At the time of this comment, there are no nested commands, but we might as well
            // hold onto it for the future.
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.JobCommand] = jobCommandId;

            // Caller dimensions are copied after the built-in ones, so an entry keyed
            // CommandSource or JobCommand replaces the value set above.
            if (customDimensions != null)
            {
                foreach (var customDimensionPair in customDimensions)
                {
                    gaEvent.CustomDimensions[customDimensionPair.Key] = customDimensionPair.Value;
                }
            }

            analytics.TrackEvent(gaEvent);
        }

        public static string GetAnalyticsFileExtension(this FileInfo fileInfo)
        {
            // Lowercased with the invariant culture so ".DWG" and ".dwg" are reported as the same
            // extension whatever the machine's locale.
            string extension = fileInfo.Extension.ToLower(CultureInfo.InvariantCulture);

            // FileInfo.Extension is empty for a name with no dot, such as "README", and this
            // marker keeps that case visible in reports instead of as a blank value.
            if (string.IsNullOrEmpty(extension))
            {
                extension = ".<NoExtension>";
            }

            return extension;
        }

        public static void SendUploadOrDownloadAnalytic(this IAnalytics analytics, UploadDownloadAnalyticsDto uploadDownloadAnalyticsDto)
        {
            var fileInfo = new FileInfo(uploadDownloadAnalyticsDto.AnalyticsDto.FileName);

            // The cast truncates, so a 2.9 second transfer is reported as 2, and a missing
            // duration becomes 0.
            long duration = uploadDownloadAnalyticsDto.AnalyticsDto.Duration.HasValue ? (long)uploadDownloadAnalyticsDto.AnalyticsDto.Duration.Value.TotalSeconds : 0;
            string extension = fileInfo.GetAnalyticsFileExtension();

            // Null when there is no exception, which sends the label below down the transfer id
            // branch.
            string exceptionString = uploadDownloadAnalyticsDto.AnalyticsDto.Exception?.GetAnalyticsShortMessage();
            string uniqueId = Guid.NewGuid().ToString();
            // For example ".dwg:" followed by the new GUID, so each successful transfer gets its
            // own label that still shows the file type.
            string uniqueLongId = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", extension, uniqueId);
            // A failed transfer is labelled by its error message, so failures with the same cause
            // group together, while a success gets the unique extension-plus-GUID label.
            string gaCategoryLabel = string.IsNullOrEmpty(exceptionString) ? uniqueLongId : exceptionString;

            var gaEvent = new AnalyticsEvent("File Transfer", uploadDownloadAnalyticsDto.AnalyticsDto.ActionNameOrSuffix, gaCategoryLabel, duration);

            gaEvent.CustomDimensions[AnalyticsCustomDimensions.ConnectorName] = uploadDownloadAnalyticsDto.AnalyticsDto.ConnectorName;
            // Missing host names are reported as "Unknown" here, while the open and save path
            // passes the value through unchanged.
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.HostApplication] = uploadDownloadAnalyticsDto.AnalyticsDto.HostApplication ?? "Unknown";

            gaEvent.CustomDimensions[AnalyticsCustomDimensions.FileExtension] = extension;
            // Uses the same GUID that is embedded in the success label, so the label and the
            // TransferId dimension can be matched.
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.TransferId] = uniqueId;
            // Only the name part of the path is hashed, so the same name in two folders gives the
            // same hash.
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.FileNameSha256] = fileInfo.Name.ToSha256();
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.FileCreationTime] = fileInfo.CreationTime.ToString("o", CultureInfo.InvariantCulture);

            if (!string.IsNullOrEmpty(uploadDownloadAnalyticsDto.AnalyticsDto.FeatureFlagString))
            {
                gaEvent.CustomDimensions[AnalyticsCustomDimensions.UserDefined3] = uploadDownloadAnalyticsDto.AnalyticsDto.FeatureFlagString;
            }

            gaEvent.CustomMetrics[AnalyticsCustomMetrics.ChildrenForUpload] = uploadDownloadAnalyticsDto.ChildrenForUpload;

            long fileSizeFromFileInfo = fileInfo.Exists ? fileInfo.Length : 0;
            // A size given on the DTO wins, then the file's length on disk, then 0 when the file
            // does not exist.
            long fileSize = uploadDownloadAnalyticsDto.FileSize ?? fileSizeFromFileInfo;
            gaEvent.CustomMetrics[AnalyticsCustomMetrics.FileTransferUploadSelectedSize] = fileSize;

            // Set whenever a duration was given, even when it truncates to 0 seconds.
            if (uploadDownloadAnalyticsDto.AnalyticsDto.Duration.HasValue)
            {
                gaEvent.CustomMetrics[AnalyticsCustomMetrics.OpenOrSaveFileTransferTimeSeconds] = duration;
            }

            // Failed transfers go through the exception path, which also sends the extra
            // "Exceptions" event, and successful ones send a single event.
            if (uploadDownloadAnalyticsDto.AnalyticsDto.Exception != null)
            {
                analytics.AttachExceptionDataToAnalyticEventAndSend(gaEvent, uploadDownloadAnalyticsDto.AnalyticsDto.Exception);
            }
            else
            {
                analytics?.TrackEvent(gaEvent);
            }
        }

        public static void SendOpenOrSaveAnalytic(this IAnalytics analytics, OpenOrSaveAnalyticsDto openOrSaveAnalyticsDto)
        {
            FileInfo fileInfo = new FileInfo(openOrSaveAnalyticsDto.AnalyticsDto.FileName);
            // Any count other than exactly one, including 0, is reported as ".<Multiple>" rather
            // than the first file's extension.
            string extension = openOrSaveAnalyticsDto.NumberOfFiles == 1 ? GetAnalyticsFileExtension(fileInfo) : ".<Multiple>";
            // For example a save with suffix "Upload" gives the action "FileSaveJobUpload".
            string action = openOrSaveAnalyticsDto.IsSave ? "FileSaveJob" + openOrSaveAnalyticsDto.AnalyticsDto.ActionNameOrSuffix : "FileOpenJob" + openOrSaveAnalyticsDto.AnalyticsDto.ActionNameOrSuffix;

            long duration = openOrSaveAnalyticsDto.AnalyticsDto.Duration.HasValue ? (long)openOrSaveAnalyticsDto.AnalyticsDto.Duration.Value.TotalSeconds : 0;
            string exceptionString = openOrSaveAnalyticsDto.AnalyticsDto.Exception?.GetAnalyticsShortMessage();
            // Unlike the upload path, a success is labelled with the DTO's Guid, which is shared
            // by every event of the same open or save job.
            string gaCategoryLabel = string.IsNullOrEmpty(exceptionString) ? openOrSaveAnalyticsDto.Guid : exceptionString;

            // The creation of this event can be delayed so the wrapping jobs can update the event dynamically.  For example, the GUID might be generated later.
            if (openOrSaveAnalyticsDto.GaEvent == null)
            {
                // An event already stored on the DTO keeps its own category, action, label and
                // value, and only gets the dimensions and metrics below added to it.
                openOrSaveAnalyticsDto.UpdateAnalyticsEvent(new AnalyticsEvent("File Transfer", action, gaCategoryLabel, duration));
            }

            // The rest of the method, including sending, runs only when the DTO holds an event
            // after the step above.
            if (openOrSaveAnalyticsDto.GaEvent != null)
            {
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.ConnectorName] = openOrSaveAnalyticsDto.AnalyticsDto.ConnectorName;
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.HostApplication] = openOrSaveAnalyticsDto.AnalyticsDto.HostApplication;

                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.FileExtension] = extension;
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.TransferId] = openOrSaveAnalyticsDto.Guid;
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.FileNameSha256] = fileInfo.Name.ToSha256();
                openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.FileCreationTime] = fileInfo.CreationTime.ToString("o", CultureInfo.InvariantCulture);

                // The size comes from the file on disk, 0 when it does not exist, and it is
                // written over any size the stored event already carried.
                openOrSaveAnalyticsDto.GaEvent.CustomMetrics[AnalyticsCustomMetrics.FileTransferUploadSelectedSize] = fileInfo.Exists ? fileInfo.Length : 0;

                // At the time of this commit, this value is being deprecated soon.  This new feature flag string is replacing it and allows us to set any number of key/value pairs in the future.
                if (!string.IsNullOrEmpty(openOrSaveAnalyticsDto.AnalyticsDto.FeatureFlagString))
                {
                    openOrSaveAnalyticsDto.GaEvent.CustomDimensions[AnalyticsCustomDimensions.UserDefined3] = openOrSaveAnalyticsDto.AnalyticsDto.FeatureFlagString;
                }

                // A duration under one second truncates to 0 and is left out of the metrics,
                // unlike the upload path, which records it.
                if (duration != 0)
                {
                    openOrSaveAnalyticsDto.GaEvent.CustomMetrics[AnalyticsCustomMetrics.OpenOrSaveFileTransferTimeSeconds] = duration;
                }

                if (openOrSaveAnalyticsDto.AnalyticsDto.Exception != null)
                {
                    analytics.AttachExceptionDataToAnalyticEventAndSend(openOrSaveAnalyticsDto.GaEvent, openOrSaveAnalyticsDto.AnalyticsDto.Exception);
                }
                else
                {
                    analytics?.TrackEvent(openOrSaveAnalyticsDto.GaEvent);
                }
            }
        }

        public static void SendOpenOrSaveSuccessAnalytic(this IAnalytics analytics, OpenOrSaveSuccessAnalyticsDto openOrSaveSuccessAnalyticsDto)
        {
            // Builds the same action name as SendOpenOrSaveAnalytic, so the success event and the
            // per-file events share one action.
            var action = openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.IsSave ? "FileSaveJob" + openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.AnalyticsDto.ActionNameOrSuffix : "FileOpenJob" + openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.AnalyticsDto.ActionNameOrSuffix;

            long duration = openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.AnalyticsDto.Duration.HasValue ? (long)openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.AnalyticsDto.Duration.Value.TotalSeconds : 0;

            // The job Guid is the label here even if an exception is set, because this event is
            // stored on the DTO and SendOpenOrSaveAnalytic keeps a stored event's label.
            var gaEvent = new AnalyticsEvent("File Transfer", action, openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.Guid, duration);

            // Count the number of files.
            gaEvent.CustomMetrics[AnalyticsCustomMetrics.NumberOfFiles] = (long)openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.NumberOfFiles;
            // Counts are cast to long because the custom metrics are stored as long values.
            gaEvent.CustomMetrics[AnalyticsCustomMetrics.TotalNumberOfFiles] = (long)openOrSaveSuccessAnalyticsDto.TotalNumberOfFiles;
            gaEvent.CustomMetrics[AnalyticsCustomMetrics.TotalNumberOfTransferredFiles] = (long)openOrSaveSuccessAnalyticsDto.NumberOfTransferredFiles;
            gaEvent.CustomMetrics[AnalyticsCustomMetrics.TotalNumberOfSkippedFiles] = (long)openOrSaveSuccessAnalyticsDto.NumberOfSkippedFiles;
            gaEvent.CustomMetrics[AnalyticsCustomMetrics.TotalNumberOfErrorFiles] = (long)openOrSaveSuccessAnalyticsDto.NumberOfFailures;

            // Count number of levels.
            gaEvent.CustomMetrics[AnalyticsCustomMetrics.OpenOrSaveNumberOfLevels] = (long)openOrSaveSuccessAnalyticsDto.NumberOfLevels;

            // Larger aggregated sizes.
            gaEvent.CustomMetrics[AnalyticsCustomMetrics.FileTransferUploadSelectedSize] = openOrSaveSuccessAnalyticsDto.TotalTransferSize;

            // The event becomes the DTO's GaEvent, which SendOpenOrSaveAnalytic fills and sends.
            openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto.UpdateAnalyticsEvent(gaEvent);
            // Sending goes through SendOpenOrSaveAnalytic so the aggregate event also gets the
            // file, host and exception data and takes the same send path.
            SendOpenOrSaveAnalytic(analytics, openOrSaveSuccessAnalyticsDto.OpenOrSaveAnalyticsDto);
        }

        public static void AttachExceptionDataToAnalytics(this AnalyticsEvent gaEvent, Exception exception)
        {
            // The full ToString text includes the exception type, message and stack trace, and is
            // also the label of the separate exception event.
            string analyticFullExceptionString = exception.ToString();
            string analyticExceptionMessageString = exception.GetAnalyticsLongMessage();
            string errorSourceString = "UndefinedSource";
            string errorCodeString = "Unknown";

            if (exception is IExpectedException expectedCloudException)
            {
                errorSourceString = expectedCloudException.ErrorSource ?? "UndefinedSource";
                errorCodeString = expectedCloudException.ErrorCode ?? "Unknown";
            }

            // For example an expected exception with a null ErrorSource and ErrorCode "404" gives
            // "UndefinedSource.404", and any other exception gives "UndefinedSource.Unknown".
            string analyticsErrorCode = errorSourceString + "." + errorCodeString;

            string httpServiceString = null;
            Uri httpEndpoint = null;
            string innerErrorCodeString = "Unknown";

            // An exception can implement both interfaces, so the HTTP details are read
            // independently of the error source and code above.
            if (exception is IExpectedHttpException expectedHttpException)
            {
                httpServiceString = expectedHttpException.Service;
                innerErrorCodeString = expectedHttpException.InternalErrorCode ?? "Unknown";
                httpEndpoint = expectedHttpException.Endpoint;
            }

            // This mapping takes the URI from the properties and extracts the non-environment and non-user-definable variables (like, Guid job IDs).
            string analyticsHttpEndpoint = httpEndpoint != null ? string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{3}", httpEndpoint.Scheme, Uri.SchemeDelimiter, httpEndpoint.Authority, httpEndpoint.AbsolutePath) : null;

            gaEvent.CustomDimensions[AnalyticsCustomDimensions.Exception] = analyticFullExceptionString;
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionDescription] = analyticExceptionMessageString;
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionErrorCode] = analyticsErrorCode;
            // Service and URI stay null for exceptions that are not HTTP exceptions, while the
            // inner error code falls back to "Unknown".
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionService] = httpServiceString;
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionUri] = analyticsHttpEndpoint;
            gaEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionInnerErrorCode] = innerErrorCodeString;
        }

        public static void AttachExceptionDataToAnalyticEventAndSend(this IAnalytics analytics, AnalyticsEvent gaEvent, Exception exception)
        {
            // Must run first, because the lines below read the exception dimensions from the
            // event's CustomDimensions, and those entries only exist after this call writes them.
            gaEvent.AttachExceptionDataToAnalytics(exception);

            string analyticFullExceptionString = exception.ToString();
            // The second event reuses the original action, so an exception can be traced back to
            // the upload, download, open or save that caused it.
            var exceptionEvent = new AnalyticsEvent("Exceptions", gaEvent.Action, analyticFullExceptionString);

            // Only the five summary dimensions are copied, and the full exception text goes into
            // this event's label instead of a dimension.
            exceptionEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionErrorCode] = gaEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionErrorCode];
            exceptionEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionDescription] = gaEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionDescription];
            exceptionEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionService] = gaEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionService];
            exceptionEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionUri] = gaEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionUri];
            exceptionEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionInnerErrorCode] = gaEvent.CustomDimensions[AnalyticsCustomDimensions.ExceptionInnerErrorCode];

            // Both events are passed in one TrackEvent call as a list, and nothing is sent when
            // analytics is null, although the event has already been changed.
            analytics?.TrackEvent(new List<AnalyticsEvent> { gaEvent, exceptionEvent });
        }
    }
}
