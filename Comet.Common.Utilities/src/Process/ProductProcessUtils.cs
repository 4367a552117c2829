using Autodesk.Extensions;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Exceptions;
using System.Linq;
using System.Runtime.CompilerServices;
namespace Comet.Common.Utilities.Process
{
    /// <summary>
    /// Finds and ends processes by name through the injected process methods: the product's own
    /// process, given by a name constant, and the Windows shell process named explorer.
    /// </summary>
    public sealed class ProductProcessUtils : IProductProcessUtils
    {
        private const string ProductName = "DesktopConnector.Applications.Tray";

        private readonly IProcessMethods _processMethods;
        public ProductProcessUtils(IProcessMethods processMethods)
        {
            Check.IsNotNull(processMethods, nameof(processMethods));
            _processMethods = processMethods;
        }

        public void ThrowIfProductIsRunning()
        {
            if (IsProductRunning())
            {
                // Throws when any process with the product name is running.
                throw new ProductRunningException(ProductName);
            }
        }

        /// <summary>
        /// Returns true when the product was running and a kill was requested for each matching
        /// process. It does not wait for them to exit.
        /// </summary>
        public bool TerminateProduct()
        {
            if (IsProductRunning())
            {
                TerminateAllProcessesWithName(ProductName);
                return true;
            }

            return false;
        }

        public void TerminateExplorer()
        {
            TerminateAllProcessesWithName("explorer");
        }

        /// <summary>
        /// Kills every process with this name. An exception from Kill, such as on a process that
        /// has already exited, stops the loop and reaches the caller.
        /// </summary>
        private void TerminateAllProcessesWithName(string name)
        {
            var myProcesses = _processMethods.GetProcessesByName(name);

            foreach (var process in myProcesses)
            {
                process.Kill();
            }
        }

        /// <summary>
        /// Any process with the product name counts as running.
        /// </summary>
        public bool IsProductRunning()
        {
            var myProcesses = _processMethods.GetProcessesByName(ProductName);
            return myProcesses.Any();
        }
    }
}
