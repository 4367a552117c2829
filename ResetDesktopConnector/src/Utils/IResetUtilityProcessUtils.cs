/*
 * Contract for throwing when the reset utility is found running.
 */
namespace ResetDesktopConnector.Utils
{
    public interface IResetUtilityProcessUtils
    {
        void ThrowIfResetUtilityIsRunning();
    }
}
