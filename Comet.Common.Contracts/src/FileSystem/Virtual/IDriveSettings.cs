/*
 * Read-only settings that identify a drive and place it on disk: its type, names, ids, icon file,
 * workspace folder and property settings.
 */
using System;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IDriveSettings
    {
        string DriveType { get; }
        string Name { get; }
        string ImmutableUniqueId { get; }
        Guid Id { get; }
        FilePath IconPath { get; }
        FolderPath WorkspaceLocation { get; }
        IDrivePropertySettings PropertySettings { get; }
    }
}
