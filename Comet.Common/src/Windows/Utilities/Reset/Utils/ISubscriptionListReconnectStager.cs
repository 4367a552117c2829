/*
 * Stages a reconnect for the current user and returns a read-only string collection.
 */
using System.Collections.Generic;

namespace Comet.Common.Windows.Utilities.Reset.Utils
{
    public interface ISubscriptionListReconnectStager
    {
        IReadOnlyCollection<string> StageReconnectForCurrentUser();
    }
}
