/*
 * Tracks paths that need a scan: it raises an event for each path and another when all scans
 * complete, exposes changed-path views and a scan-needed flag, and removes the paths it is given.
 */
using System;
using System.Collections.Generic;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface IPathsRequiringScanTracker
{
    event EventHandler<IPathRequiringScanEventArgs> PathRequiringScan;

    event EventHandler AllScansCompleted;

    IEnumerable<FileSystemPath> AllChangedPaths { get; }

    IEnumerable<FileSystemPath> ChangedPathsFromUserActivity { get; }

    bool ScanNeeded { get; }

    void ClearPaths(IEnumerable<FileSystemPath> pathsToRemove);
}
