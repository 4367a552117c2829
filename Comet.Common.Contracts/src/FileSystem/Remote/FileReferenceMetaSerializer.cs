/*
 * Converts reference metadata to and from JSON with Json.NET, writing only the Metadata sequence.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public sealed class FileReferenceMetaSerializer : IFileReferenceMetaSerializer
    {
        public string Serialize(IFileReferenceMeta metaData)
        {
            return JsonConvert.SerializeObject(metaData.Metadata);
        }

        public IFileReferenceMeta Deserialize(string jsonStr)
        {
            // A JSON null deserializes to null, so an empty array takes its place, which keeps
            // FileReferenceMeta's null check from throwing.
            return new FileReferenceMeta(JsonConvert.DeserializeObject<IEnumerable<KeyValuePair<string, object>>>(jsonStr) ?? Array.Empty<KeyValuePair<string, object>>());
        }
    }
}
