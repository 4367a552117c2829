using Autodesk.Common.Logging;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Logging and toast notifications shared by every component.
    /// </summary>
    public interface ICoreServices
    {
        //
        // Summary:
        //     Gets an ILogger instance to be used to register log events to attached listeners.   All events logged to this
        //     instance are serialized to persistent listeners based on provided Filters.
        ILogger Logger { get; }

        /// <summary>
        /// Show a toaster notification in Windows. Will automatically clear based on the user's setting in Windows.
        /// </summary>
        /// <param name="title">Must be a single line.</param>
        /// <param name="message">Will line-wrap. The system may decide to slightly differently depending on the title.</param>
        /// <param name="iconType">Must be an info, warning, or error value from the NotificationIcon enum.</param>
        void ShowBalloonNotification(string title, string message, NotificationIcon iconType);
    }
}
