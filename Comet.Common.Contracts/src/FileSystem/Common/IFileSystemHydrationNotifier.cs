using System;

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    ///     Allows for access to special events hooked into the file system
    /// </summary>
    public interface IFileSystemHydrationNotifier
    {
        /// <summary>
        ///     Event fired when a placeholder hydration process is beginning.
        /// </summary>
        event EventHandler<HydrationEventArgs> PlaceholderHydrationBegin;

        /// <summary>
        ///     Event fired when a placeholder hydration process has finished.
        /// </summary>
        event EventHandler<HydrationEventArgs> PlaceholderHydrationFinished;
    }
}
