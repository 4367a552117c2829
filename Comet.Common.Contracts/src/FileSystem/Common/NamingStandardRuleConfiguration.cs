/*
 * A project's naming-standard configuration: its identity, display text, two holding-area flags
 * and the rule schema. Values are stored as passed without validation. Schema is declared
 * nullable, so readers should check it before using its rules.
 */
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public class NamingStandardRuleConfiguration
    {
        public string Id { get; }

        public string ProjectId { get; }

        public string Name { get; }

        public string Description { get; }

        public bool HoldingAreaEnabled { get; }

        public bool HoldingAreaBypass { get; }

        public NameBlockRuleCollection? Schema { get; }

        public NamingStandardRuleConfiguration(
            string id,
            string projectId,
            string name,
            string description,
            bool holdingAreaEnabled,
            bool holdingAreaBypass,
            NameBlockRuleCollection schema)
        {
            Id = id;
            ProjectId = projectId;
            Name = name;
            Description = description;
            HoldingAreaEnabled = holdingAreaEnabled;
            HoldingAreaBypass = holdingAreaBypass;
            Schema = schema;
        }
    }
}
