/*
 * Turns recoverable failures of the sync-root query into a null result instead of an exception,
 * with IsRecoverable acting as the catch filter for TryGetCurrentSyncRoots.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Windows.Storage.Provider;

namespace Comet.Common.Windows
{
    public static class SyncRootApiFailure
    {
        private const int ErrorNotFound = unchecked((int)0x80070490);

        /// <summary>
        /// Any COMException or UnauthorizedAccessException counts, as does any other exception
        /// whose HResult equals ErrorNotFound.
        /// </summary>
        public static bool IsRecoverable(Exception ex) =>
            ex switch
            {
                COMException or UnauthorizedAccessException => true,
                _ => false
            } || ex.HResult == ErrorNotFound;

        public static IReadOnlyList<StorageProviderSyncRootInfo>? TryGetCurrentSyncRoots(
            this IStorageProvider storageProvider)
        {
            try
            {
                return storageProvider.GetCurrentSyncRoots();
            }
            catch (Exception ex) when (IsRecoverable(ex))
            {
                // Callers must treat null as a recoverable failure; exceptions the filter rejects
                // propagate unchanged.
                return null;
            }
        }
    }
}
