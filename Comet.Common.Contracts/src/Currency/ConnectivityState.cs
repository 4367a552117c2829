/*
 * Serializable connectivity state: none, offline or online; None is default.
 */
using System;

namespace Comet.Common.Contracts.Currency
{
    [Serializable]
    public enum ConnectivityState
    {
        None,

        Offline,

        Online
    }
}
