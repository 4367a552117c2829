/*
 * Database reset contract with a separate preflight check, both returning DatabaseResetterResult.
 */
namespace Comet.Common.Windows.Utilities.Reset.Utils
{
    public interface IDatabaseResetter
    {
        DatabaseResetterResult ResetCurrentUser();

        DatabaseResetterResult RunDatabaseResetPreflightCheck();
    }
}
