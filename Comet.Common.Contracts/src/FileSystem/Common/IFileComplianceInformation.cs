namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// An enhanced interface for file item attributes to provide information about the Naming Standards compliance
    /// </summary>
    /// <remarks>
    /// <para>
    /// Must get surfaced via IItemAttributeCollection, instead of just returning it when calling GetItemAttribute, for the Column Data to work.
    /// </para>
    /// </remarks>
    public interface IFileComplianceInformation: IItemAttribute
    {
        /// <summary>
        /// Gets the naming standard compliance status of the file.
        /// </summary>
        FileComplianceStatus ComplianceStatus { get; }
    }
}
