namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// Represents a value of a file properties.
    /// </summary>
    public interface IFileSystemPropertyValue
    {
        /// <summary>
        /// Provides underlying data of the property.
        /// </summary>
        object Value { get; }

        /// <summary>
        /// Provides the human-readable value to be used for display purposes.
        /// </summary>
        string DisplayValue { get; }
    }
}
