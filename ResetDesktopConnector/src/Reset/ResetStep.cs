/*
 * Names the reset stages; failure analytics use these names as event labels.
 */
namespace ResetDesktopConnector.Reset
{
    public enum ResetStep
    {
        ProductProcessCheck,
        ShellExtensions,
        SyncRoots,
        Workspace,
        Database,
        Config,
        RestartExplorer,
    }
}
