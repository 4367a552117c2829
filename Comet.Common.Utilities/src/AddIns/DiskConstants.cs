namespace Comet.Common.Utilities.AddIns
{
    /// <summary>
    /// Constants that are used between a client and server for task information communicated using the diskHint property.
    /// </summary>
    public static class DiskConstants
    {
        /// <summary>
        /// Flag to indicate that a file/folder has been loaded with metadata.
        /// </summary>
        public const string HasMetadata = "HasMetadata";

        /// <summary>
        /// The path of an item in the namespace.
        /// </summary>
        public const string ShellCasePath = "ShellCasePath";
    }
}
