namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// Contains the IDs for common properties, such as user ID,
    /// and other commonly used concepts.
    /// </summary>
    public static class CorePropertyConstants
    {
        /// <summary>
        /// The ID of the property holding the user who created the file
        /// </summary>
        public const string AuthorId = "System.Author";

        /// <summary>
        /// The size of the file in bytes
        /// </summary>
        public const string FileSizeId = "System.Size";

        /// <summary>
        /// These identifiers use a product prefix, while the keys above use System names.
        /// </summary>
        public const string LocalStateId = "DesktopConnector.Core.LocalState";
        public const string LocalStateIconEnumId = "DesktopConnector.Core.LocalStateIconEnum";
    }
}
