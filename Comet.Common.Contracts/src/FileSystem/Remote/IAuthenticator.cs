using System;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    /// <summary>
    /// Login state, token access and user identity for one remote service.
    /// </summary>
    public interface IAuthenticator
    {
        /// <summary>
        /// An event to track when the login status of a service changes.
        /// </summary>
        event EventHandler LoginStatusChanged;

        /// <summary>
        /// An event to toggle a logged-in service to log out.
        /// </summary>
        event EventHandler<IrrevocableCancelEventArgs> LoginValidator;

        /// <summary>
        /// Returns whether the service is logged in.
        /// </summary>
        /// <returns>True if the plugin is authenticated, false otherwise</returns>
        bool IsAuthenticated();

        /// <summary>
        /// Returns the current OAuth 2 access token; RefreshOAuth2Token renews it when it nears
        /// expiry.
        /// </summary>
        string GetOAuth2AccessToken();

        /// <summary>
        /// Refreshes the access token so that the functions would
        /// continue working for another few hours.
        /// </summary>
        bool RefreshOAuth2Token(bool waitToFinish);

        /// <summary>
        /// The ID of the authenticated user.
        /// </summary>
        string UserId { get; }

        /// <summary>
        /// The name of the authenticated user.
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// The email address of the authenticated user.
        /// </summary>
        string UserEmail { get; }
    }
}
