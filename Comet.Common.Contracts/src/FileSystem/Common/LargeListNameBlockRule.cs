/*
 * Extends a name-block rule with the project id needed to fetch its options later. The base rule
 * values are passed through unchanged, and only the project id is validated.
 */
#nullable  enable

using System;
using JetBrains.Annotations;

#pragma warning disable CS8618

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// A special rule for a large list. Where the 'Options' will be retrieved when needed.
    /// </summary>
    public sealed class LargeListNameBlockRule : NameBlockRule
    {
        public string ProjectId { get; }

        public LargeListNameBlockRule(int attributeId,
                         string? name,
                         string? type,
                         string? description,
                         Option[]? options,
                         bool optional,
                         int? maxLength,
                         int? minLength,
                         int? length,
                         string? defaultValue,
                         string projectId)
            : base(attributeId, name, type, description, options, optional, maxLength, minLength, length, defaultValue)
        {
            // Null, empty and whitespace-only ids are rejected. The base constructor has already
            // run by this point, but the throw means no instance reaches the caller.
            if (String.IsNullOrWhiteSpace(projectId))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(projectId));
            }

            ProjectId = projectId;
        }
    }
}
