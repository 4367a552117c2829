using System;

namespace Comet.Common.Contracts.Currency
{
    /// <summary>
    /// These exceptions originate from the operation of gathering a list of
    /// local reference files. It does not originate from Forge itself.
    /// AutoCAD and Inventor models may both reference non-Forge files,
    /// which are not available to the Forge-specific resolvers:
    /// AutoCadDwgXrefResolver and InventorResolver.
    /// In support of being able to upload a local file and all its references,
    /// the Windows native AutoCAD and Inventor programs (respectively)
    /// are asked to gather the paths to the local references;
    /// and this exception records an error from that process.
    /// </summary>
    public sealed class LocalReferenceGatheringException : Exception
    {
        /// <summary>
        /// Kept apart from Forge errors, so callers can tell a failure in gathering local
        /// references from a service failure.
        /// </summary>
        public LocalReferenceGatheringException(string message) : base(message) { }

        public LocalReferenceGatheringException(string message, Exception innerException) : base(message, innerException) { }
    }
}
