using Autodesk.Extensions;

namespace Comet.Common.Contracts.Currency
{
    /// <summary>
    /// A fixed result of a workspace move. GenericErrorMessage only tells one GenericError apart
    /// from another.
    /// </summary>
    public sealed class WorkspaceLocationChangeResult
    {
        private readonly WorkspaceLocationChangeResultEnum _workspaceLocationManagerResult;

        private readonly string _genericErrorMessage;
        public WorkspaceLocationChangeResultEnum WorkspaceLocationManagerResult
        {
            get
            {
                return _workspaceLocationManagerResult;
            }
        }

        /// <summary>
        /// An optional plain English error message to distinguish between specific GenericError exceptions.
        /// </summary>
        /// <remarks>
        /// This message is intended for internal debugging; do not expose this to end-users.
        /// </remarks>
        public string GenericErrorMessage
        {
            get
            {
                return _genericErrorMessage;
            }
        }
        public WorkspaceLocationChangeResult(WorkspaceLocationChangeResultEnum workspaceLocationManagerResult, string genericErrorMessage = null)
        {
            // The enum is a value type and is never null, so this check cannot fail.
            Check.IsNotNull(workspaceLocationManagerResult, nameof(workspaceLocationManagerResult));

            _workspaceLocationManagerResult = workspaceLocationManagerResult;

            _genericErrorMessage = genericErrorMessage;
        }
    }
}
