/*
 * Flags for xref edge properties; only IsOverlay, value 1, is defined.
 */
using System;

namespace Comet.Common.Contracts.Currency
{
    [Flags]
    public enum AutoCadXrefEdgeProperties
    {
        None = 0b_0000_0000,
        IsOverlay = 0b_0000_0001
    }
}
