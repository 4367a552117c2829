using System;

namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Identifies which application the Comet command was sent from.
    /// </summary>
    public interface IApplicationInfo
    {
        /// <summary>
        /// Gets the process ID of the external application.
        /// </summary>
        int ProcessId { get; }

        /// <summary>
        /// Gets the executable name of the external application.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// This is the name used when searching for command and UI customization files. Names from the Name property are added
        /// to this one, so if all the command/UI files for Vault Professional are prefixed with 'VPRO', set this
        /// property to 'VPRO' so that Comet can find those files. Set to null to opt out of command line and ribbon
        /// customizations - in other words, let's add built-in support for VPRO and get customizations for free.
        /// </summary>
        string AlternateProcessName { get; }

        /// <summary>
        /// Gets the version number of the external application.
        /// </summary>
        Version VersionNumber { get; }

        /// <summary>
        /// Gets the info whether process runs 32bit or 64bit.
        /// </summary>
        string Bitness { get; }
    }
}
