/*
 * Tells apart the two sources a workspace scan can come from: troubleshooting or a job.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual.WorkspaceScan
{
    public enum ScanSource
    {
        Troubleshooting,
        Job,
    }
}
