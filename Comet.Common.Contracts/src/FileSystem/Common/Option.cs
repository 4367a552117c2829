/*
 * One allowed code for a name block, with an optional description; both properties stay settable
 * after construction.
 */
#nullable enable

using JetBrains.Annotations;

#pragma warning disable CS8618

namespace Comet.Common.Contracts.FileSystem.Common
{
    public class Option
    {
        public string Code { get; set; }

        public string? Description { get; set; }

        public Option([NotNull] string code, string? description)
        {
            Code = code;
            Description = description;
        }
    }
}
