/*
 * Reports whether applying changes to disk succeeded, as one flag.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IApplyToDiskResult
    {
        bool Success { get; }
    }
}
