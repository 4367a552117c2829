/*
 * Flags for reference edge kinds; XrefAndDref combines both bits into 3.
 */
using System;

namespace Comet.Common.Contracts.Currency
{
    [Flags]
    public enum AutoCadEdgeType
    {
        None = 0b_0000_0000,
        Xref = 0b_0000_0001,
        Dref = 0b_0000_0010,
        XrefAndDref = Xref | Dref
    }
}
