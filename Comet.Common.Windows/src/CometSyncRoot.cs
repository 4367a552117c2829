using System;

namespace Comet.Common.Windows
{
    /// <summary>
    /// Tells the client's own sync roots from those of other providers.
    /// </summary>
    public interface ICometSyncRoot
    {
        bool IsOurSyncRoot(string syncRootId);
    }

    /// <summary>
    /// A sync root id is "provider!user SID!account"; the client registers its roots under the
    /// product's provider name, as its other identifiers ("DesktopConnector.Core...",
    /// "DesktopConnector.Applications.Tray") are named.
    /// </summary>
    public sealed class CometSyncRoot : ICometSyncRoot
    {
        private const string ProviderName = "DesktopConnector";

        public bool IsOurSyncRoot(string syncRootId)
        {
            if (string.IsNullOrEmpty(syncRootId))
            {
                return false;
            }

            var provider = syncRootId.Split('!')[0];
            return provider.StartsWith(ProviderName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
