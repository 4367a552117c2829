/*
 * Exposes utility app settings as static properties that read the configuration on every access.
 * Instance is a lazily created singleton whose constructor reads each property once.
 */
using System;
using static Comet.Common.Utilities.Configuration.ExeConfigurationManager;

namespace Comet.Common.Utilities.Configuration
{
    public class UtilsConfigurationSettings
    {
        #region Fields

        private static readonly Lazy<UtilsConfigurationSettings> _lazy = new(() => new UtilsConfigurationSettings());

        #endregion Fields

        #region Constructors

        private UtilsConfigurationSettings()
        {
            // Reading the path properties creates their directories, so the first Instance access
            // creates them and surfaces bad path settings. Lazy caches a constructor exception and
            // rethrows it on later Instance reads.
            _ = PersistentTooltipsEnabled;
            _ = AddInProcessIdsDirectory;
            _ = IconIndexForFolderDirectory;
            _ = ShellThumbnailErrorLogFile;
            _ = ProxyWrapperDownloadAsyncForceFailure;
        }

        #endregion Constructors

        #region Properties

        public static UtilsConfigurationSettings Instance
        {
            get
            {
                return _lazy.Value;
            }
        }

        public static bool PersistentTooltipsEnabled
        {
            get
            {
                // A missing, blank or unparseable value leaves the out value false.
                TryGetAppSetting("Common.Utils.PersistentTooltipsEnabled", out bool persistentTooltips);
                return persistentTooltips;
            }
        }

        public static bool ProxyWrapperDownloadAsyncForceFailure
        {
            get
            {
                // For testing only
                TryGetAppSetting("Common.Utils.ProxyWrapper.DownloadAsync.ForceFailure", out bool forceSoftFailure);
                return forceSoftFailure;
            }
        }

        public static string AddInProcessIdsDirectory
        {
            get
            {
                // A relative value is resolved against the assembly directory, and a missing key
                // gives an empty string.
                return GetExpandedPathFromAppSetting("Common.Utils.AddinProcessIdsDirectory", createPath: true);
            }
        }

        public static string IconIndexForFolderDirectory
        {
            get
            {
                return GetExpandedPathFromAppSetting("Common.Utils.IconIndexForFolderDirectory", createPath: true);
            }
        }

        public static string ShellThumbnailErrorLogFile
        {
            get
            {
                // For a value with an extension, such as logs\err.txt, only the parent folder is
                // created.
                return GetExpandedPathFromAppSetting("Common.Utils.ShellThumbnailErrorLogFile", createPath: true);
            }
        }

        #endregion Properties
    }
}
