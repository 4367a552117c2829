/*
 * Immutable description of one block of a name: its attribute id, display text, type, allowed
 * options, whether it may be left out, length limits and default value. Every value is stored as
 * passed with no checks, so null options, a minimum above the maximum, or a default outside the
 * options are all accepted.
 */
#nullable enable
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public class NameBlockRule
    {
        public int AttributeId { get; }

        public string? Name { get; }

        public string? Type { get; }

        public string? Description { get; }

        public Option[]? Options { get; }

        public bool Optional { get; }

        public int? MaxLength { get; }

        public int? MinLength { get; }

        public int? Length { get; }

        public string? DefaultValue { get; }

        public NameBlockRule(
            int attributeId,
            string? name,
            string? type,
            string? description,
            Option[]? options,
            bool optional,
            int? maxLength,
            int? minLength,
            int? length,
            string? defaultValue)
        {
            AttributeId = attributeId;
            Name = name;
            Type = type;
            Description = description;
            Options = options;
            Optional = optional;
            MaxLength = maxLength;
            MinLength = minLength;
            Length = length;
            DefaultValue = defaultValue;
        }
    }
}
