/*
 * Contract for showing the utility's help to the user.
 */
namespace ResetDesktopConnector.IO
{
    internal interface IHelpLauncher
    {
        void ShowHelp();
    }
}
