/*
 * Names two retry pacings; an unassigned value defaults to Aggressive, the zero member.
 */
namespace Comet.Common.Utilities.Exceptions
{
    public enum RetryInterval
    {
        Aggressive,
        Normal
    }
}
