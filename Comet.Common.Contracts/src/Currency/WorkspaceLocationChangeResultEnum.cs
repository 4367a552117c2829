/*
 * Outcomes of a workspace location change; Success is explicitly 0 and later members count up from
 * it, so inserting one shifts the numbers of all that follow.
 */
namespace Comet.Common.Contracts.Currency
{
    public enum WorkspaceLocationChangeResultEnum
    {
        Success = 0,
        PathTooLong,

        DirectoryNotFound,

        NotFixedDrive,

        AccessDenied,

        LastUsedWorkspaceNotFound,

        LastUsedWorkspacePermissionsDenied,

        UnableToDeleteInstanceXml,

        NoMove,

        HasPendingActions,

        IsOffline,

        DirectoryJunction,

        NotNtfs,

        DirectoryNotEmpty,

        HasSubscriptions,

        GenericError,

        InvalidPath,

        AdminImposedPending,

        AdminImposedInUse
    }
}
