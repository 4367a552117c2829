/*
 * Stops the utility when another copy of itself is already running, by counting the processes that
 * carry the utility's process name.
 */
using Autodesk.Extensions;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Exceptions;
using ResetDesktopConnector.Exceptions;

namespace ResetDesktopConnector.Utils
{
    internal sealed class ResetUtilityProcessUtils : IResetUtilityProcessUtils
    {
        private readonly IProcessMethods _processMethods;

        private const string ResetUtilityProcess = "ResetDesktopConnector";

        public ResetUtilityProcessUtils(IProcessMethods processMethods)
        {
            Check.IsNotNull(processMethods, nameof(processMethods));
            _processMethods = processMethods;
        }

        public void ThrowIfResetUtilityIsRunning()
        {
            // Example: with only this instance running, the lookup returns one process and nothing
            // is thrown; with a second copy open it returns two, and ResetUtilityRunningException
            // is raised with the process name.
            if (IsAnotherResetUtilityProcessRunning())
            {
                throw new ResetUtilityRunningException(Properties.Resources.ResetUtilityRunning, ResetUtilityProcess);
            }
        }

        private bool IsAnotherResetUtilityProcessRunning()
        {
            // Since we are running, we should have one instance of the Reset Utility running already...
            return _processMethods.GetProcessesByName(ResetUtilityProcess).Length > 1;
        }
    }
}
