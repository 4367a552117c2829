/*
 * One reference edge in a local file graph, linking a parent vertex to a child, with an id, stored
 * paths and properties by key.
 */
using System.Collections.Generic;

namespace Comet.Common.Contracts.Interfaces;

public interface ILocalFileEdge
{
    ILocalFileVertex Parent { get; }

    ILocalFileVertex Child { get; }

    string ReferenceId { get; }

    IEnumerable<string> StoredPaths { get; }

    IEnumerable<string> GetProperty(string key);
}
