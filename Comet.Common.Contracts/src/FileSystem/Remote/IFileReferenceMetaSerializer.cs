namespace Comet.Common.Contracts.FileSystem.Remote
{
    //Used to serialize/deserialize Survey & Data references.
    public interface IFileReferenceMetaSerializer
    {
        /// <summary>
        /// Serialize and Deserialize must use the same format so stored metadata round-trips.
        /// </summary>
        string Serialize(IFileReferenceMeta metaData);
        IFileReferenceMeta Deserialize(string jsonStr);
    }
}
