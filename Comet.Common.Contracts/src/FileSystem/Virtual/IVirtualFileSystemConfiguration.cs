using Autodesk.Common.IO;

using Comet.Common.Contracts.FileSystem.Common;

using System;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    /// <summary>
    /// Describes one virtual drive; DriveId stays unique when supplied downstream.
    /// </summary>
    public interface IVirtualFileSystemConfiguration
    {
        /// <summary>
        /// Display Name for the Virtual Drive, ex: "Locked Down"
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Front facing workspace folder, ex: X:\.
        /// </summary>
        FolderPath WorkspaceLocation { get; }

        /// <summary>
        /// Path to the icon for the drive.
        /// </summary>
        FilePath DriveIconPath { get; }

        /// <summary>
        /// Unique Id for the drive.
        /// If provided by downstream they will remain unique.
        /// </summary>
        Guid DriveId { get; }

        /// <summary>
        /// Drive type.
        /// </summary>
        string DriveType { get; }

        /// <summary>
        /// Immutable Unique Id for the drive.
        /// </summary>
        string ImmutableUniqueId { get; }

        /// <summary>
        /// Type of Virtual File System.
        /// </summary>
        VirtualFileSystemType VirtualFileSystemType { get; }
    }
}
