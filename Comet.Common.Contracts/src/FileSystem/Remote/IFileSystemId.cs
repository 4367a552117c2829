namespace Comet.Common.Contracts.FileSystem.Remote
{
    /// <summary>
    /// Representation of file system object IDs.
    /// File and folder IDs are to be treated as blobs and shouldn't be parsed.
    /// </summary>
    public interface IFileSystemId
    {
        /// <summary>
        /// Gets whether the ID has been allocated a placeholder value temporarily.
        /// </summary>
        bool IsTemporaryId { get; }

        /// <summary>
        /// Returns section of the ID containing the fixed part of the ID object.
        /// </summary>
        string UniqueId { get; }

        /// <summary>
        /// For clients that support versioning.
        ///
        /// Metadata is a variant part of the ID which contains version information,
        /// such as version of a file or folder, or the working copy. Can be used to
        /// note origins of the underlying entity, such as online vs offline.
        /// </summary>
        string MetaData { get; }

        /// <summary>
        /// Converts the unique ID to machine-readable serialized binary.
        /// </summary>
        byte[] Serialize();
    }
}
