namespace Comet.Common.Utilities.Analytics
{
    /// <summary>
    /// Constant values for File Content Facet (attributes datatype = TAG/VALUE).
    /// </summary>
    public static class ContentFacetConstants
    {
        /// <summary>
        /// Numeric identifier.
        /// </summary>
        public const string ContentId = "ContentId";

        /// <summary>
        /// Name of the content.
        /// </summary>
        public const string ContentName = "ContentName";

        /// <summary>
        /// ContentType.
        /// </summary>
        public const string ContentType = "ContentType";

        /// <summary>
        /// Size of the content in bytes.
        /// </summary>
        public const string ContentSize = "ContentSize";

        /// <summary>
        /// Content creation time.
        /// </summary>
        public const string ContentCreateTime = "ContentCreateTime";
    }
}
