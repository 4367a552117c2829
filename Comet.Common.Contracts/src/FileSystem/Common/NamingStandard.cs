/*
 * Identifies a naming standard by id, serialized under the JSON name "id"; the id stays settable
 * and may be null.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public class NamingStandard
    {
        public NamingStandard(string id)
        {
            Id = id;
        }

        [JsonProperty("id")]
        public string? Id
        {
            get;
            set;
        }
    }
}
