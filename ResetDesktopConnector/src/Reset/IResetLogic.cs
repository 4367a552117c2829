/*
 * Contract for running the reset for the current local user.
 */
namespace ResetDesktopConnector.Reset
{
    internal interface IResetLogic
    {
        void RunLocalUser();
    }
}
