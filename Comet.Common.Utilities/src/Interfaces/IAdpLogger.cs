/*
 * Logging contract with one method per event kind: commands, startup steps, connection and
 * connector events, upload and download sessions and files, API calls, generic messages, drive
 * refresh results, going offline, drag-in data and dependent service start. Most methods take the
 * event's fields as plain parameters. The exceptions are the RequestData, IAdpApiCallInfo,
 * GenericProperties and drive list arguments, which bundle several fields.
 */
namespace Comet.Common.Utilities.Interfaces;

using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

public interface IAdpLogger
{
    void Command(string commandName, string commandSource, int extProcessId);
    /// <summary>
    /// Same command event as the overload above, but a RequestData takes the place of the external
    /// process id.
    /// </summary>
    void Command(string commandName, string commandSource, RequestData incomingRequestData);
    void StartupInformationStep(string stepName, double durationSeconds);
    void StartupInformation(string failureSource, string failureMessage);
    void ConnectionType(string providerType, string providerDisplayName);
    void LoadedConnector(string connectorType, string connectorVersion, string apiVersion, string fixedDrive);
    void ConnectorCrash(string connectorType, string connectorDisplayName);
    void UploadSession(string sessionId, double aveUploadSpeed, int filesNumber, int failedFilesNumber);
    void UploadSessionFile(string sessionId, int uploadTime, int refCount, long fileSize, string fileExtension);
    void DownloadSession(string sessionId, double aveUploadSpeed, int filesNumber, int failedFilesNumber);
    void DownloadSessionFile(string sessionId, int uploadTime, long fileSize, string fileExtension);
    /// <summary>
    /// The message is marked non-localizable, so it stays untranslated; genType gives its severity.
    /// </summary>
    void ApiCall(IAdpApiCallInfo apiCallInfo, GenericType genType, [Localizable(isLocalizable: false)] string message);
    /// <summary>
    /// Free-form event: source and category group it, type gives its severity and properties carry
    /// extra fields.
    /// </summary>
    void LogGeneric(
        string source,
        string category,
        GenericType type,
        [Localizable(false)] string message,
        GenericProperties properties);

    void RefreshDrivesResult(IList<AdpDriveInformation> drives);
    void TrayGoingOffline(bool isForced, string reason);
    void DragInData(DriveType sourceDriveType, string targetAddinName);
    void StartDependentWindowsServices(string result, double durationSeconds, string errorMessage);
}
