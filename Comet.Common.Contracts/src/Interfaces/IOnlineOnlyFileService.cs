/*
 * Reports whether a given file path refers to an online-only file.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface IOnlineOnlyFileService
{
    bool IsOnlineOnlyFile(IFilePath filePath);
}
