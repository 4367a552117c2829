/*
 * Updates the listed references for a file, given its current and destination paths and an
 * optional Inventor project.
 */
using System.Collections.Generic;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface ILocalReferenceUpdater
{
    bool UpdateReferences(
        FilePath currentFilePath,
        FilePath destinationFilePath,
        IEnumerable<LocalReference> referencesToUpdate,
        FilePath? inventorProject = null);
}
