/*
 * Extends the apply-to-disk result with the exception behind the failure.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IApplyToDiskFailureResult : IApplyToDiskResult
    {
        System.Exception Exception { get; }
    }
}
