using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// An item attribute with icon information.
    /// </summary>
    public interface IItemIconInformation: IItemAttribute
    {
        /// <summary>
        /// Gets the file path to the icon.
        /// </summary>
        FilePath IconPath { get; }
    }
}
