/*
 * Exposes reference metadata as a sequence of string-keyed object pairs.
 */
using System.Collections.Generic;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IFileReferenceMeta
    {
        IEnumerable<KeyValuePair<string, object>> Metadata { get; }
    }
}
