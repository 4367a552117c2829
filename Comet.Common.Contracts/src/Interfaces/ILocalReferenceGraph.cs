/*
 * Result of reference gathering: an optional root vertex, the vertices, the kept and removed
 * edges, and an error message per file path.
 */
using System.Collections.Generic;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface ILocalReferenceGraph
{
    ILocalFileVertex? Root { get; }

    IEnumerable<ILocalFileVertex> Vertices { get; }

    IEnumerable<ILocalFileEdge> Edges { get; }

    IEnumerable<ILocalFileEdge> RemovedEdges { get; }

    IDictionary<FilePath, string> Errors { get; }
}
