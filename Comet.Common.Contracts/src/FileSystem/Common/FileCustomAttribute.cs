/*
 * Immutable record of a custom attribute's id, value and optional name. The two-argument
 * constructor leaves Name as the empty-string initializer, and record equality compares all three
 * properties.
 */
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public sealed record FileCustomAttribute
    {
        public int Id
        {
            get;
            init;
        }

        public string Name
        {
            get;
            init;
        } = string.Empty;

        public string Value
        {
            get;
            init;
        }

        public FileCustomAttribute(int id, string value)
        {
            Id = id;
            Value = value;
        }

        public FileCustomAttribute(int id, string name, string value)
            : this(id, value)
        {
            Name = name;
        }
    }
}
