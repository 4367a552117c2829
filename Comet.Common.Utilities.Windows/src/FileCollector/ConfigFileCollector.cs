using System;

namespace Comet.Common.Utilities.FileCollector
{
    /// <summary>
    /// Collects the application's config file and saves it to the given directory.
    /// </summary>
    public sealed class ConfigFileCollector : IFileCollector
    {
        private readonly FileFileCollector configFileCollector;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConfigFileCollector()
        {
            // This is the running application's own config file path, fixed when the AppDomain was
            // created.
            var configFileFullPath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            configFileCollector = new FileFileCollector(configFileFullPath);
        }

        /// <summary>
        /// Copies the config file to the given directory.
        /// </summary>
        /// <param name="directoryFullPath">The full path to the directory to copy the file to</param>
        public void CollectTo(string directoryFullPath)
        {
            configFileCollector.CollectTo(directoryFullPath);
        }
    }
}
