/*
 * Message severity kinds used by IAdpLogger; Information is the default 0.
 */
namespace Comet.Common.Utilities.Interfaces;

public enum GenericType
{
    Information,
    Warning,
    Error,
    ExpectedException
}
