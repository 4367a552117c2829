namespace Comet.Common.Utilities.Interfaces
{
    /// <summary>Encapsulation of information about an ADP drive mapping</summary>
    public class AdpDriveInformation
    {
        /// <summary>Initializes a new instance of the <see cref="AdpDriveInformation" /> class.</summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="version">The version.</param>
        /// <param name="usesSingleSignOn">if set to <c>true</c> [uses single sign on].</param>
        public AdpDriveInformation(string name, string type, string version, bool usesSingleSignOn)
        {
            // Plain record; values are stored as given, with no null checks.
            Name = name;
            Type = type;
            Version = version;
            UsesSingleSignOn = usesSingleSignOn;
        }

        /// <summary>Gets the name.</summary>
        public string Name { get; private set; }
        /// <summary>Gets the type.</summary>
        public string Type { get; private set; }
        /// <summary>Gets the version.</summary>
        public string Version { get; private set; }
        /// <summary>Gets a value indicating whether [uses single sign on].</summary>
        public bool UsesSingleSignOn { get; private set; }
    }
}
