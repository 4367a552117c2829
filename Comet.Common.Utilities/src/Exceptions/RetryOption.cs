/*
 * Names three retry choices; an unassigned value defaults to None, the zero member.
 */
namespace Comet.Common.Utilities.Exceptions
{
    public enum RetryOption
    {
        None,
        Manual,
        Auto
    }
}
