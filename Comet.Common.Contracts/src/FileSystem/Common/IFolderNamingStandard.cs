namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// An enhanced interface for file item attributes to provide information about the org's ISO Naming standards to which the folder conforms
    /// </summary>
    /// <remarks>
    /// Must get surfaced via IItemAttributeCollection, instead of just returning it when calling GetItemAttribute, for the Column Data to work.
    /// </remarks>
    public interface IFolderNamingStandard: IItemAttribute
    {
        /// <summary>
        /// Gets the naming standards applicable to the folder.
        /// </summary>
        NamingStandard[] NamingStandards { get; }

        /// <summary>
        /// Gets whether the folder has a naming standard or not.
        /// </summary>
        bool HasNamingStandard { get; }
    }
}
