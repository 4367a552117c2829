/*
 * Returns a file's thumbnail as a byte array.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface IThumbnailProvider
{
    byte[] GetThumbnailAsBytes(FilePath filePath);
}
