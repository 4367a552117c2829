using System;
using System.Collections.Generic;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Anything that exposes multiple Drives should have a Factory that implements this interface.
    /// </summary>
    public interface IDataSourceConnectorFactory
    {
        /// <summary>
        /// This will be presented to the end user and should be localized.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// The `Icon` interface here is defined in the Autodesk.Common package. It is a wrapper around
        /// the Eto Icon. The problem is that the library that we are currently using for our design time
        /// 3D object - is using a different version of Eto.Icon. When the tool tries to serialize the
        /// object - because it has a BASE 64 representation of the Icon - the machine does not know what
        /// to do with it. For now, I am making a `IIcon`. IIcon is just a wrapper around the base 64 bytes
        /// of the icon.
        /// </summary>
        IIcon DefaultIcon { get; }

        /// <summary>
        /// Identifies the connector kind as a string.
        /// </summary>
        string ConnectorType { get; }

        /// <summary>
        /// Stable id of this factory.
        /// </summary>
        Guid UniqueId { get; }

        /// <summary>
        /// Guid of the offline counterpart linked to this factory.
        /// </summary>
        Guid AssociatedOfflineUniqueId { get; }

        /// <summary>
        /// Folder or file path the connector was installed from.
        /// </summary>
        FilePath InstallLocation { get; }

        /// <summary>
        /// Flags that decide which factory features the host uses.
        /// </summary>
        IFactoryCapabilities Capabilities { get; }

        /// <summary>
        /// Becomes true once Shutdown has run.
        /// </summary>
        bool IsShutdown { get; }

        /// <summary>
        /// Creates a drive interactively; the execution context supplies the parent window.
        /// </summary>
        IDrive CreateUserDrive(IExecutionContext executionContext);

        /// <summary>
        /// Creates a drive with no user interaction, using the given name, location and properties.
        /// </summary>
        IDrive CreateUserDriveSilently(IExecutionContext executionContext, string driveName,
            FolderPath workspaceLocation, IEnumerable<KeyValuePair<string, string>> properties);

        /// <summary>
        /// Runs a tray command picked from GetCustomTrayMenus.
        /// </summary>
        void ExecuteCustomTrayMenu(IExecutionContext executionContext, string commandId);

        /// <summary>
        /// Used when Capabilities.UseCustomTrayMenus is set.
        /// </summary>
        IEnumerable<IMenuItem> GetCustomTrayMenus();

        /// <summary>
        /// Used when Capabilities.SupportsFixedDrives is set.
        /// </summary>
        IEnumerable<IDrive> GetFixedDrives(IExecutionContext executionContext);

        /// <summary>
        /// After this, IsShutdown reports true.
        /// </summary>
        void Shutdown();
    }
}
