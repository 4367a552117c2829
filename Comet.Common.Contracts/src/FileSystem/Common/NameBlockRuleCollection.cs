/*
 * Groups the field rules and metadata rules of a naming template with its delimiter and template
 * id.
 */
#nullable enable

using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public class NameBlockRuleCollection
    {
        public string? Delimiter { get; }

        public string? TemplateId { get; }

        public IEnumerable<NameBlockRule> Fields { get; }

        public IEnumerable<NameBlockRule> Metadata { get; }

        public NameBlockRuleCollection(
            string? delimiter,
            string? templateId,
            IEnumerable<NameBlockRule>? fields,
            IEnumerable<NameBlockRule>? metaData)
        {
            Delimiter = delimiter;
            TemplateId = templateId;
            // A null rule sequence becomes an empty one, so callers can enumerate Fields and
            // Metadata without null checks. A non-null sequence is kept as the same reference.
            Fields = fields ?? Enumerable.Empty<NameBlockRule>();
            Metadata = metaData ?? Enumerable.Empty<NameBlockRule>();
        }
    }
}
