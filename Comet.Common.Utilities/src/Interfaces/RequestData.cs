using System;
using System.Diagnostics.CodeAnalysis;

namespace Comet.Common.Utilities.Interfaces
{
    /// <summary>Request data</summary>
    public class RequestData
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="RequestData" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="sourceAbbreviation">The source abbreviation.</param>
        /// <param name="request">The request.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="requestError">The request error.</param>
        /// <param name="idOfRequestingApplication">The id of requesting application.</param>
        public RequestData(string source, string sourceAbbreviation, string request, TimeSpan? duration,
            Exception? requestError, int idOfRequestingApplication)
        {
            // Values are stored as given, with no validation; Duration and RequestError may be
            // null.
            Source = source;
            SourceAbbreviation = sourceAbbreviation;
            Request = request;
            Duration = duration;
            RequestError = requestError;
            IdOfRequestingApplication = idOfRequestingApplication;
        }

        /// <summary>Gets the source.</summary>
        public string Source { get; }

        /// <summary>Gets the source abbreviation.</summary>
        public string SourceAbbreviation { get; }

        /// <summary>Gets the request.</summary>
        public string Request { get; }

        /// <summary>Gets the duration.</summary>
        public TimeSpan? Duration { get; }

        /// <summary>Gets the request error.</summary>
        public Exception? RequestError { get; }

        /// <summary>Gets the identifier of the requesting application.</summary>
        public int IdOfRequestingApplication { get; }
    }
}
