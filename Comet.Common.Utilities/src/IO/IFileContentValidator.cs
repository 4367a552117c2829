/*
 * Judges file content given as a string, answering with a bool.
 */
namespace Comet.Common.Utilities.IO;

public interface IFileContentValidator
{
    bool IsValidFileContent(string fileContent);
}
