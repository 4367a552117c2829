/*
 * Reads and writes string contents at an alternate data stream path; a write reports success as a
 * bool.
 */
namespace Comet.Common.Contracts.Interfaces
{
    using Autodesk.Common.IO;

    public interface IAlternateDataStreamsOperations
    {
        bool WriteToAdsStream(FilePath adsPath, string contents);

        string ReadFromAdsStream(FilePath adsPath);
    }
}
