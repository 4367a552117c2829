using System;
using System.Collections.Generic;
using Autodesk.Common.IO;
using Autodesk.Extensions;
using Comet.Common.Contracts.FileSystem.Remote;

namespace Comet.Common.Contracts.Currency
{
    /// <summary>
	/// Represents an item that can be translated by translation service
	/// </summary>
	public sealed class TranslationItem
    {
        /// <summary>
        /// Creates an instance of a translation item.
        /// </summary>
        /// <param name="itemID">id of item to be translated</param>
        /// <param name="translationType">type of translation output requested</param>
        /// <param name="outputPath">path of translated output file</param>
        /// <param name="customParameters">list of custom parameters for translation</param>
        public TranslationItem(
            FileSystemId itemID,
            string translationType,
            FilePath outputPath,
            IEnumerable<KeyValuePair<string, object>> customParameters
        )
        {
            // The ID, type and output path are required; custom parameters are optional.
            Check.IsNotNull(itemID, nameof(itemID));
            Check.IsNotNull(translationType, nameof(translationType));
            Check.IsNotNull(outputPath, nameof(outputPath));

            ItemID = itemID;
            TranslationType = translationType;
            OutputPath = outputPath;

            // Keys use ordinal comparison, so "Format" and "format" are distinct parameters.
            CustomParameters = new Dictionary<string, object>(StringComparer.Ordinal);

            // A null parameter sequence leaves an empty, still writable dictionary, so callers
            // never need a null check.
            if (customParameters != null)
            {
                foreach (var parameter in customParameters)
                {
                    // Add throws on a repeated key, so a sequence with duplicate keys fails
                    // construction instead of keeping the last value.
                    CustomParameters.Add(parameter.Key, parameter.Value);
                }
            }
        }

        /// <summary>
        /// ID of item to be translated
        /// </summary>
        public FileSystemId ItemID { get; }

        /// <summary>
        /// Type of translation output requested
        /// </summary>
        public string TranslationType { get; }

        /// <summary>
        /// Path of translated output file
        /// </summary>
		public FilePath OutputPath { get; }

        /// <summary>
		/// Dictionary of custom parameters (e.g. obj configuration) for translation
		/// </summary>
		public IDictionary<string, object> CustomParameters { get; }
    }

    /// <summary>
	/// Contains the result of translating an item
	/// </summary>
	public sealed class TranslationResult
    {
        /// <summary>
		/// Creates an instance or a translation result.
		/// </summary>
        /// <param name="itemID">id of translated item</param>
        /// <param name="resultPath">path of the translation result</param>
        /// <param name="itemResult">result of single item translation</param>
        public TranslationResult(FileSystemId itemID, FilePath resultPath, TranslateItemResult itemResult)
        {
            // All three are required, so even a Failed or NotSupported result still carries a
            // path.
            Check.IsNotNull(itemID, nameof(itemID));
            Check.IsNotNull(resultPath, nameof(resultPath));
            Check.IsNotNull(itemResult, nameof(itemResult));

            ItemID = itemID;
            ResultPath = resultPath;
            ItemResult = itemResult;
        }

        /// <summary>
        /// ID of translated item
        /// </summary>
        public FileSystemId ItemID { get; }

        /// <summary>
        /// Path of the translation result
        /// </summary>
        public FilePath ResultPath { get; }

        /// <summary>
        /// Result of single item translation
        /// </summary>
		public TranslateItemResult ItemResult { get; }
    }

    /// <summary>
	/// Result of translate item
	/// </summary>
	public enum TranslateItemResult
    {
        /// <summary>
        /// Item does not support the translation type
        /// </summary>
        NotSupported,

        /// <summary>
        /// Item failed to translate
        /// </summary>
        Failed,

        /// <summary>
        /// Item successfully translated
        /// </summary>
        Success
    }
}
