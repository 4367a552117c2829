/*
 * Event data carrying the file system path that changed and needs a scan.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface IPathRequiringScanEventArgs
{
    FileSystemPath ChangedPath { get; }
}
