/*
 * Holds reference metadata as string-keyed pairs and shared key names, and is what the serializer
 * in this namespace turns into and out of JSON.
 */
using System;
using System.Collections.Generic;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    //Used to generate a file reference and serialize/deserialize Survey & Data references.
    public sealed class FileReferenceMeta : IFileReferenceMeta
    {
        /// <summary>
        /// These are static readonly rather than const, so callers read the key names at run time.
        /// </summary>
        public static readonly string ReferenceIdProp = "referenceId";
        public static readonly string IsDrawingReferenceProp = "IsDrawingReference";

        public FileReferenceMeta(IEnumerable<KeyValuePair<string, object>> metadata)
        {
            // The given sequence is stored as is, with no copy made; null throws, while an empty
            // sequence is accepted.
            Metadata = metadata ?? throw new ArgumentNullException(nameof(metadata));
        }

        public IEnumerable<KeyValuePair<string, object>> Metadata { get; }
    }
}
