/*
 * Enumerates an operation status, each member tagged with a short Description code.
 */
using System.ComponentModel;

namespace Comet.Common.Contracts.Currency
{
    public enum AdpOperationStatus
    {
        [Description("")]
        NO_STATUS = 0,
        [Description("D")]
        DEFINED = 1,
        [Description("I")]
        INITIALIZED = 2
    }
}
