/*
 * Result of expanding copy sources; it tells whether any reference-supported files were found.
 */
namespace Comet.Common.Contracts.Interfaces
{
    public interface IExpandSourcePathsResult
    {
        bool ContainsReferenceSupportedFiles { get; }
    }
}
