using System.Collections.Generic;
using System.Collections.Immutable;

using Comet.Common.Contracts.FileSystem.Remote;

namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Represents the event arguments for the Create of a local file that is not attached to this drive
    /// </summary>
    public interface ILocalEdgeCreatedEventArgs
    {
        /// <summary>
        /// Returns the reference ids that were ingested
        /// </summary>
        IEnumerable<string> ReferenceIds { get; }

        /// <summary>
        /// Returns the provider name to set of reference ids mapping
        /// </summary>
        public IReadOnlyDictionary<string, ImmutableHashSet<string>> ProviderNameToReferenceIds { get; }

        /// <summary>
        /// Returns the reference id to metadata map
        /// This will allow for faster fetching of versionId and createTime for catalog creation
        /// </summary>
        public ImmutableDictionary<string, ImmutableDictionary<string, string>> RefIdToMetadataMap { get; }

        /// <summary>
        /// Allows the provider to add additional properties on the edge
        /// </summary>
        public void AddProperty(string key, string value);
    }
}
