/*
 * Hook that is given a drive and its scoped service provider, and carries an initialization
 * priority.
 */
using System;
using System.Threading.Tasks;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IMountedDriveScope
    {
        Task ScopeCreatedAsync(IServiceProvider scopedServiceProvider, IMountedDrive drive);
        int InitializationPriority { get; }
    }
}
