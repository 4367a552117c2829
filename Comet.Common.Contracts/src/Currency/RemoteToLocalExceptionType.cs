/*
 * Lists reasons reported for a remote-to-local operation, starting with NotAttempted.
 */
namespace Comet.Common.Contracts.Currency
{
    public enum RemoteToLocalExceptionType
    {
        NotAttempted,
        Unknown,
        FileOpen,
        InvalidName,
        UnappliedLocalChanges,
        ScanPending,
        NameConflict
    }
}
