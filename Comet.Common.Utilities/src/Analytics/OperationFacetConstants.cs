namespace Comet.Common.Utilities.Analytics
{
    /// <summary>
    /// Constant values for Operation Facet (attributes datatype = TAG/VALUE).
    /// </summary>
    public static class OperationFacetConstants
    {
        /// <summary>
        /// Unique identifier. Provided by the loader and consistent across different phases.
        /// </summary>
        public const string OperationId = "OperationId";

        /// <summary>
        /// Search, Review, Ingest, Workflow, Upload, Download, etc.
        /// </summary>
        public const string OperationType = "OperationType";

        /// <summary>
        /// Start, finish, throttled, etc.
        /// </summary>
        public const string OperationStage = "OperationStage";

        /// <summary>
        /// Status that operation finished with.
        /// </summary>
        public const string OperationStatus = "OperationStatus";
    }
}
