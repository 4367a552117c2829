/*
 * Sync root reset contract whose events report the discovered ids and each root being
 * unregistered.
 */
using System;
using System.Collections.Generic;

namespace Comet.Common.Windows.Utilities.Reset.Utils
{
    public interface ISyncRootResetter
    {
        event Action<IReadOnlyCollection<String>> SyncRootIdsDiscovered;

        event Action<String> UnregistringSyncRoot;

        SyncRootResetterResult ResetCurrentUser();
    }
}
