/*
 * Request logging in two directions, incoming and outgoing.
 */
namespace Comet.Common.Utilities.Interfaces;

using System;

/// <summary>
/// Loggers for incoming and outgoing requests.
/// </summary>
public interface IRequestLogger
{
    void Incoming(int idOfRequestingApplication, string alternateProcessName);

    void Incoming(RequestData incomingRequestData);

    /// <summary>
    /// Field-by-field form of Incoming; duration is optional as a nullable TimeSpan.
    /// </summary>
    void Incoming(string source, string request, TimeSpan? duration, Exception incomingError, int idOfRequestingApplication);

    void Outgoing(RequestData outgoingRequestData);

    /// <summary>
    /// Outgoing counterpart with the same field layout as the incoming form above.
    /// </summary>
    void Outgoing(string source, string request, TimeSpan? duration, Exception outgoingError, int idOfRequestingApplication);
}
