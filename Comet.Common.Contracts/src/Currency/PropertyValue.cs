using Autodesk.Common.IO;
using Comet.Common.Contracts.FileSystem.Remote;
using System;

namespace Comet.Common.Contracts.Currency
{
    /// <summary>
    /// Represents a pair of file and property, along with its value. Used for bulk updates of properties.
    /// </summary>
    public class PropertyValue
    {
        /// <summary>
        /// Creates an instance of the <see cref="PropertyValue"/>.
        /// </summary>
        public PropertyValue(FileSystemId fileId, Guid dataSourceId, RelativePath relativePath, string propertyDefinitionId, object value, object displayValue)
        {
            // No argument is checked, so a null id, path or definition id is stored as is.
            FileId = fileId;
            DataSourceId = dataSourceId;
            RelativePath = relativePath;
            PropertyDefinitionId = propertyDefinitionId;
            // Value and DisplayValue are kept separately, so a bulk update can carry the raw value
            // alongside its formatted form; either may be null.
            Value = value;
            DisplayValue = displayValue;
        }

        /// <summary>
        /// Gets the ID of the file.
        /// </summary>
        public FileSystemId FileId { get; }

        /// <summary>
        /// Gets the ID of the data store containing the properties.
        /// </summary>
        public Guid DataSourceId { get; }

        /// <summary>
        /// Gets the relative path of the file within the data store.
        /// </summary>
        public RelativePath RelativePath { get; }

        /// <summary>
        /// Gets the ID of the property definition.
        /// </summary>
        public string PropertyDefinitionId { get; }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// Gets the display (aka formatted) value of the property.
        /// </summary>
        public object DisplayValue { get; }
    }
}
