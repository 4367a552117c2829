/*
 * Writes the console text for each reset step and maps exceptions to user-facing messages. Every
 * message is written with Write and a leading newline, so each begins on a new line, and detail
 * lines under a step are indented by _offset. ResetLogic calls ResetStepStarted before a step and
 * ResetStepCompleted after it succeeds. It also asks GetResetExceptionMessage whether a failure is
 * a known case, and a null result means it is not.
 */
using Autodesk.Extensions;
using Comet.Common.Utilities.Exceptions;
using Comet.Common.Windows.Utilities.Reset.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;

namespace ResetDesktopConnector.Reset
{
    internal class ResetMessaging : IResetMessaging
    {
        /// <summary>
        /// Five spaces that indent every per-step detail line and each path in the file-removal
        /// error.
        /// </summary>
        internal const string _offset = "     ";
        private readonly Comet.Common.Utilities.Interfaces.IConsole _console;

        public ResetMessaging(Comet.Common.Utilities.Interfaces.IConsole console)
        {
            Check.IsNotNull(console, nameof(console));
            _console = console;
        }

        public void ResetStepStarted(ResetStep currentStep)
        {
            var message = GetResetStepStartedMessage(currentStep);
            // Steps without a start message, such as ProductProcessCheck, print nothing here.
            if (message != null)
            {
                Write("\n" + message);
            }
        }

        private string GetResetStepStartedMessage(ResetStep currentStep)
        {
            switch (currentStep)
            {
                case ResetStep.Workspace:
                    return Properties.Resources.WorkspaceStarted;

                case ResetStep.Database:
                    return Properties.Resources.DatabaseStarted;

                case ResetStep.ShellExtensions:
                    return Properties.Resources.ShellExtensionsStarted;

                case ResetStep.SyncRoots:
                    return Properties.Resources.SyncRootsStarted;

                case ResetStep.RestartExplorer:
                    return Properties.Resources.RestartExplorerStarted;

                case ResetStep.Config:
                    return Properties.Resources.ConfigurationStarted;

                default:
                    return null;
            }
        }

        public void ResetStepCompleted(IEnumerable<string> removedItems, ResetStep currentStep)
        {
            // removedItems is enumerated by Any and again when the items are listed, so a lazy
            // projection from ResetLogic is evaluated twice.
            if (!removedItems.Any())
            {
                NoItemsFound(currentStep);
            }
            else
            {
                var removedAtMessage = GetRemovedMessage(currentStep);
                if (removedAtMessage != null)
                {
                    ItemsRemoved(removedItems, currentStep, removedAtMessage);
                }
            }

            // The success line is written in every case, even when no message exists for the step.
            Write("\n" + _offset + Properties.Resources.Success);
        }

        private void ItemsRemoved(IEnumerable<string> removedItems, ResetStep currentStep, string removedAtMessage)
        {
            // Display the item removed itself into the message in the Database / Config cases, as the respective objects removed are singular
            // and the respective removed at messages is formulated to contain the removed item's location.
            if (currentStep == ResetStep.Database || currentStep == ResetStep.Config)
            {
                Write("\n" + _offset + removedAtMessage);
            }
            else
            {
                foreach (var item in removedItems)
                {
                    // Example: a SyncRoots step that removed two roots writes two lines, each made
                    // of the five-space offset, the removed-at text and one sync root id, followed
                    // by the success line.
                    Write("\n" + _offset + removedAtMessage + item);
                }
            }
        }

        private string GetRemovedMessage(ResetStep currentStep)
        {
            switch (currentStep)
            {
                case ResetStep.Workspace:
                    return Properties.Resources.WorkSpaceRemovedAt;

                case ResetStep.ShellExtensions:
                    return Properties.Resources.ShellExtensionRemovedAt;

                case ResetStep.SyncRoots:
                    return Properties.Resources.SyncRootRemovedAt;

                case ResetStep.Database:
                    return Properties.Resources.DataBaseRemoved;

                case ResetStep.Config:
                    return Properties.Resources.ConfigurationSettingsRemoved;

                default:
                    return null;
            }
        }

        private void NoItemsFound(ResetStep currentStep)
        {
            var message = GetNoItemsRemovedMessage(currentStep);
            if (message != null)
            {
                Write("\n" + _offset + message);
            }
        }

        private string GetNoItemsRemovedMessage(ResetStep currentStep)
        {
            switch (currentStep)
            {
                case ResetStep.Workspace:
                    return Properties.Resources.NoWorkspaceFound;

                case ResetStep.Database:
                    return Properties.Resources.NoDataBaseFound;

                case ResetStep.ShellExtensions:
                    return Properties.Resources.NoShellExtensionsFound;

                case ResetStep.SyncRoots:
                    return Properties.Resources.NoSyncRootsFound;

                case ResetStep.Config:
                    return Properties.Resources.NoConfigurationFound;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns null for any exception not matched below; ResetLogic treats that as an
        /// unexpected failure and rethrows it.
        /// </summary>
        public string GetResetExceptionMessage(Exception ex)
        {
            // Order matters
            switch (ex)
            {
                case UnableToRemoveFilesException unableToRemoveFilesEx:
                    return GetUnableToRemoveFilesMessage(unableToRemoveFilesEx);

                case ProductRunningException _:
                    return Properties.Resources.DCRunning;

                case UnauthorizedAccessException _:
                case SecurityException _:
                // Subclasses of these types, for example FileNotFoundException under IOException,
                // also match and get the generic registry error text.
                case IOException _:
                    return Properties.Resources.RegistryError_Generic;
            }

            return null;
        }

        private string GetUnableToRemoveFilesMessage(UnableToRemoveFilesException ex)
        {
            // The header is followed by one line per path that could not be removed, each indented
            // by _offset, and AppendLine ends every line with Environment.NewLine. For two paths
            // the message is the header, a newline, then two indented path lines.
            var message = new StringBuilder(Properties.Resources.FileRemovalFailed + "\n");

            foreach (var fileAccessFailure in ex.FilesNotRemoved)
            {
                message.AppendLine(_offset + fileAccessFailure);
            }

            return message.ToString();
        }

        private void Write(string message)
        {
            _console.Write(message);
        }

        private void WriteLine(string message)
        {
            _console.WriteLine(message);
        }
    }
}
