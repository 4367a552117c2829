/*
 * Resets the current user's state as a fixed chain of steps, each wrapped so that progress
 * messages are printed and failures are classified. A step's result is reduced to the list of
 * removed item names that ResetMessaging prints. Exceptions the messaging class can describe
 * become ExpectedException for ConsoleProgram to show; the rest are recorded by analytics and
 * rethrown unchanged.
 */
using Autodesk.Common.Logging;
using Autodesk.Extensions;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Exceptions;
using Comet.Common.Utilities.Reset.Utils;
using Comet.Common.Windows.Utilities.Reset.Exceptions;
using Comet.Common.Windows.Utilities.Reset.Utils;
using ResetDesktopConnector.Analytics;
using ResetDesktopConnector.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace ResetDesktopConnector.Reset
{
    internal sealed partial class ResetLogic : IResetLogic
    {
        private readonly IResetMessaging _resetMessaging;
        private readonly IWorkspaceResetter _workspaceResetter;
        private readonly IDatabaseResetter _databaseResetter;
        private readonly ISyncRootResetter _syncRootResetter;
        private readonly IShellExtensionResetter _shellExtensionResetter;
        private readonly IProductProcessUtils _productProcessUtils;
        private readonly IUtilityAnalytics _utilityAnalytics;
        private readonly IConfigResetter _configResetter;

        public ResetLogic(IProductProcessUtils productProcessUtils,
                          IResetMessaging resetMessaging,
                          IWorkspaceResetter workspaceResetter,
                          IDatabaseResetter databaseResetter,
                          ISyncRootResetter syncRootResetter,
                          IShellExtensionResetter shellExtensionResetter,
                          IUtilityAnalytics utilityAnalytics,
                          IConfigResetter configResetter)
        {
            Check.IsNotNull(productProcessUtils, nameof(productProcessUtils));
            Check.IsNotNull(resetMessaging, nameof(resetMessaging));
            Check.IsNotNull(workspaceResetter, nameof(workspaceResetter));
            Check.IsNotNull(databaseResetter, nameof(databaseResetter));
            Check.IsNotNull(syncRootResetter, nameof(syncRootResetter));
            Check.IsNotNull(shellExtensionResetter, nameof(shellExtensionResetter));
            Check.IsNotNull(utilityAnalytics, nameof(utilityAnalytics));
            Check.IsNotNull(configResetter, nameof(configResetter));

            _resetMessaging = resetMessaging;
            _workspaceResetter = workspaceResetter;
            _databaseResetter = databaseResetter;
            _syncRootResetter = syncRootResetter;
            _shellExtensionResetter = shellExtensionResetter;
            _productProcessUtils = productProcessUtils;
            _utilityAnalytics = utilityAnalytics;
            _configResetter = configResetter;
        }

        /// <summary>
        /// Success is recorded only when every step returns. An exception from any step skips it,
        /// after ExecuteWithErrorConversionAndAnalytics has already recorded the failure.
        /// </summary>
        public void RunLocalUser()
        {
            _utilityAnalytics.RecordResetInitialized();
            RunResetLogic();
            _utilityAnalytics.RecordResetSuccess();
        }

        /// <summary>
        /// Runs the steps in order; the first failing step ends the reset. The database is renamed
        /// aside first, so that the renamed copies, the live one among them, are then removed.
        /// </summary>
        private void RunResetLogic()
        {
            // Because the running-product check comes first, a running product stops the reset
            // before any step changes anything, and Explorer is terminated only after all removal
            // steps have succeeded.
            ExecuteResetStep(_productProcessUtils.ThrowIfProductIsRunning, ResetStep.ProductProcessCheck);
            // Each projection turns the step's result into the strings ResetMessaging prints:
            // registry key names for shell extensions and sync root ids for sync roots.
            ExecuteResetStep(_shellExtensionResetter.ResetCurrentUser, ResetStep.ShellExtensions, r => r.RemovedRegistryKeys.Select(k => k.Key));
            ExecuteResetStep(_syncRootResetter.ResetCurrentUser, ResetStep.SyncRoots, r => r.RemovedSyncRoots.Select(s => s.Id));
            ExecuteResetStep(_workspaceResetter.ResetCurrentUser, ResetStep.Workspace, r => r.WorkspacesCleared);
            ExecuteResetStep(ResetDatabase, ResetStep.Database, r => r.RemovedDatabaseDirectories);
            ExecuteResetStep(_configResetter.ResetCurrentUser, ResetStep.Config, r => r.RemovedDirectories);
            ExecuteResetStep(_productProcessUtils.TerminateExplorer, ResetStep.RestartExplorer);
        }

        private DatabaseResetterResult ResetDatabase()
        {
            var preflight = _databaseResetter.RunDatabaseResetPreflightCheck();
            // If any database directory could not be renamed, the reset stops here before
            // ResetCurrentUser runs. ResetMessaging turns the thrown UnableToRemoveFilesException
            // into a message that lists each of those directories.
            if (preflight.RenameFailedDatabaseDirectories.Any())
            {
                throw new UnableToRemoveFilesException(preflight.RenameFailedDatabaseDirectories);
            }
            return _databaseResetter.ResetCurrentUser();
        }

        private void ExecuteResetStep<T>(Func<T> resetStep, ResetStep currentStep, Func<T, IEnumerable<string>> getRemovedItemsFromResult)
        {
            _resetMessaging.ResetStepStarted(currentStep);

            ExecuteWithErrorConversionAndAnalytics(() =>
            {
                var resultOfStep = resetStep.Invoke();
                var removedItemsFromResult = getRemovedItemsFromResult.Invoke(resultOfStep);
                _resetMessaging.ResetStepCompleted(removedItemsFromResult, currentStep);
            }, currentStep);
        }

        private void ExecuteResetStep(Action resetStep, ResetStep currentStep)
        {
            // Steps without a result are adapted to the generic path with a dummy true result and
            // no removed items. With an empty list, ResetStepCompleted looks up a no-items
            // message; ProductProcessCheck and RestartExplorer have none, so those steps print
            // only the indented success line.
            ExecuteResetStep(() => { resetStep.Invoke(); return true; }, currentStep, (_) => { return Enumerable.Empty<string>(); });
        }

        private void ExecuteWithErrorConversionAndAnalytics(Action action, ResetStep currentStep)
        {
            try
            {
                action.Invoke();
            }
            catch(Exception ex)
            {
                // A non-null message means the exception is a known case, such as a running
                // product or a file, access or I/O error. It is recorded as expected and wrapped,
                // with the original as inner exception, in the ExpectedException that
                // ConsoleProgram catches and prints.
                var expectedExceptionMessage = _resetMessaging.GetResetExceptionMessage(ex);
                if (expectedExceptionMessage != null)
                {
                    _utilityAnalytics.RecordResetExpectedFailure(ex, currentStep);
                    throw new Exceptions.ExpectedException(expectedExceptionMessage, ex);
                }

                _utilityAnalytics.RecordResetUnexpectedFailure(ex, currentStep);
                // Unknown exceptions are rethrown with a bare throw, so their stack trace is kept
                // and they pass by ConsoleProgram's ExpectedException handler.
                throw;
            }
        }
    }
}
