/*
 * Queues files for a hydration check and offers an asynchronous shutdown alongside Dispose.
 */
using System;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IHydrationManager : IDisposable
    {
        void EnqueueFileForHydrationCheck(IFilePath filePath);

        System.Threading.Tasks.Task ShutDownAsync();
    }
}
