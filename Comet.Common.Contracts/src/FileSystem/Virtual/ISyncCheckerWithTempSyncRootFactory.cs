namespace Comet.Common.Contracts.FileSystem.Virtual
{
    /// <summary>
    /// Each created checker is disposable and owned by the caller.
    /// </summary>
    public interface ISyncCheckerWithTempSyncRootFactory
    {
        /// <summary>
        /// Create the sync checker.
        /// </summary>
        ISyncChecker Create();

        /// <summary>
        /// Dispose when done, since it is tied to a temporary sync root.
        /// </summary>
        public interface ISyncChecker : System.IDisposable
        {
            /// <summary>
            /// Check if a Placeholder is synced.
            ///
            /// Note: Use the existing QueryFileState_cloud or equivalent API to check if a file is fully hydrated.
            /// </summary>
            bool GetFilePlaceholderSynced(Autodesk.Common.IO.FilePath path);
        }
    }
}
