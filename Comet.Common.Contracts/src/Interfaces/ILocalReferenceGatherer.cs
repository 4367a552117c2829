/*
 * Builds a local reference graph starting from one file, optionally recursively and under an
 * optional Inventor project, and reports the file extensions it supports.
 */
using System.Collections.Generic;
using System.Threading;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface ILocalReferenceGatherer
{
    /// <summary>
    /// Both optional parameters default to null, and the token is a nullable struct, so a caller
    /// may pass no token at all.
    /// </summary>
    ILocalReferenceGraph GetReferences(
        FilePath filePath,
        bool recursive,
        FilePath? inventorProject = null,
        CancellationToken? cancellationToken = null);

    ILocalReferenceGraph GetReferencesWithoutDuplication(
        FilePath filePath,
        bool recursive,
        FilePath? inventorProject = null,
        CancellationToken? cancellationToken = null);

    IEnumerable<string> GetSupportedExtensions();
}
