/*
 * Names two severity levels; an unassigned value defaults to Error, the zero member.
 */
namespace Comet.Common.Utilities.Exceptions
{
    public enum SeverityLevel
    {
        Error,
        Warning
    }
}
