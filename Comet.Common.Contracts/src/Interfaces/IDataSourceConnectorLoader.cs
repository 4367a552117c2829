/*
 * Loads data source connector factories asynchronously, given the default workspace root and host
 * information.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IDataSourceConnectorLoader
    {
        Task<IEnumerable<IDataSourceConnectorFactory>> LoadFactoryInstancesAsync(FolderPath defaultWorkspaceRoot, IHostInformation hostInformation);
    }
}
